/*
 * Decides what an arrow does when its trigger collider enters another collider, based on the other
 * object's tag and on isEnemyArrow. Player arrows damage bots through BotController.HP or
 * WalkBotController.hp. Enemy arrows damage the player through GameController.Instance.hpArchery,
 * and helm tags block arrows or knock the helm off. A non-magic hit sticks the arrow to what it
 * hit, spawns blood and any fire or explosion prefab, then destroys the arrow. A magic hit on a
 * bot or the player only deals damage, and the arrow keeps flying.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    /// <summary>
    /// Local offset written once in Start to the Rigidbody2D's centerOfMass, which moves the point
    /// the arrow's body rotates about in flight.
    /// </summary>
    public Vector3 Transft;
    /// <summary>
    /// Picks which side the arrow hurts. False matches the bot tags; true matches the Player and
    /// LightHelm tags. BotController.Shoot sets it true on every arrow a bot fires.
    /// </summary>
    public bool isEnemyArrow;
    /// <summary>
    /// When true, a spent player arrow skips the GameController.ChooseArrow call.
    /// </summary>
    public bool isTranduil;

    /// <summary>
    /// On bot and player tags a magic arrow is not stuck, disabled or destroyed. Every helm branch
    /// requires it to be false, so helms never stop it.
    /// </summary>
    public bool isMagicArrow;
    /// <summary>
    /// On a non-magic hit, spawns the GameController.fire prefab at the arrow's position.
    /// </summary>
    public bool isFireArrow;
    public bool isBombArrow;

    /// <summary>
    /// Set only when an enemy arrow lands in a Target collider.
    /// </summary>
    public bool isEnemyReady;

    void Start()
    {
        gameObject.GetComponent<Rigidbody2D>().centerOfMass = Transft;
    }

    /// <summary>
    /// A collider carries one tag, so at most one of these tag tests matches per call. The
    /// BotLightHelm branch retags its helm to Null before the BotFullHelm test runs. Destroy only
    /// takes effect after the current frame, so code after a Destroy call in the same call still
    /// runs on the live object.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D col)
    {
        // Target hits end the same way for every arrow, magic included: the arrow stops, becomes
        // the target's child so it stays where it hit, and is destroyed.
        if (col.gameObject.CompareTag("Target"))
        {
            if (isEnemyArrow)
            {
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.transform.parent = col.GetComponent<Transform>();
                isEnemyReady = true;
                gameObject.GetComponent<ArrowController>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.transform.parent = col.GetComponent<Transform>();
                gameObject.GetComponent<ArrowController>().enabled = false;
                // Only player arrows reach this. With isTranduil or isRobinGood set the call is
                // skipped; otherwise each spent arrow calls ChooseArrow once with the current
                // numArrow.
                if (!isTranduil && !GameController.Instance.isRobinGood)
                {
                    GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
                }
            }
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Destroy(gameObject);
        }

        // Only player arrows take the damage path here. An enemy arrow entering a bot head reaches
        // just the Static line at the end of this block.
        if (col.gameObject.CompareTag("Head"))
        {
            if (!isEnemyArrow)
            {
                GameController.Instance.SoundPlay("SoundHit");
                // Magic costs the bot 2 HP and spawns blood, but the arrow keeps its physics and
                // collider, so it can enter further colliders in the same flight.
                if (isMagicArrow)
                {
                    col.GetComponentInParent<BotController>().HP -= 2;
                    // Subtracting (-0.2, 0, 0) shifts the blood 0.2 units right: an arrow at x = 3
                    // spawns blood at x = 3.2.
                    GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundMagicShot");
                }
                else
                {
                    // Fire and bomb are separate checks, so an arrow with both flags spawns both
                    // prefabs.
                    if (isFireArrow)
                    {
                        Instantiate(GameController.Instance.fire, gameObject.transform.position, Quaternion.identity);
                        GameController.Instance.SoundPlay("SoundFire");
                    }
                    if (isBombArrow)
                    {
                        Instantiate(GameController.Instance.explosion, gameObject.transform.position, Quaternion.identity);
                        GameController.Instance.SoundPlay("SoundExplosion");
                    }
                    // Disable the script, freeze the body and parent the arrow to the hit part, so
                    // the arrow rides along as that part moves.
                    gameObject.GetComponent<ArrowController>().enabled = false;
                    gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    gameObject.transform.parent = col.gameObject.transform;
                    GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                    // Parenting keeps the blood on the moving part; the magic branch leaves its
                    // blood unparented.
                    particle.GetComponent<Transform>().parent = col.gameObject.GetComponent<Transform>();
                    // A non-magic head hit costs 2, equal to the full HP a bot gets in
                    // BotController.Start.
                    col.GetComponentInParent<BotController>().HP -= 2;
                    // With its collider off, the stuck arrow cannot enter further colliders.
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;

                    if (!isTranduil && !GameController.Instance.isRobinGood)
                    {
                        GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
                    }

                    gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                    Destroy(gameObject);

                }
            }
            // This freezes enemy arrows in place on the head; a magic arrow flies on.
            if (!isMagicArrow) gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;


        }

        // Player arrows on a bot body: magic still costs 2, a normal arrow only 1. A 2 HP bot
        // therefore needs two normal body hits or one head hit.
        if (col.gameObject.CompareTag("Body") && !isEnemyArrow)
        {
            GameController.Instance.SoundPlay("SoundHit");
            if (isMagicArrow)
            {
                col.GetComponentInParent<BotController>().HP -= 2;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                GameController.Instance.SoundPlay("SoundMagicShot");
            }
            else
            {
                if (isFireArrow)
                {
                    Instantiate(GameController.Instance.fire, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundFire");
                }
                if (isBombArrow)
                {
                    Instantiate(GameController.Instance.explosion, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundExplosion");
                }
                gameObject.GetComponent<ArrowController>().enabled = false;
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.transform.parent = col.gameObject.transform;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                col.GetComponentInParent<BotController>().HP -= 1;
                particle.GetComponent<Transform>().parent = col.gameObject.GetComponent<Transform>();
                gameObject.GetComponent<BoxCollider2D>().enabled = false;

                if (!isTranduil && !GameController.Instance.isRobinGood)
                {
                    GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
                }

                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                Destroy(gameObject);

            }
        }

        // Both branches damage the walk bot found above the collider.
        if (col.gameObject.CompareTag("HeadWalkBot") && !isEnemyArrow)
        {
            // Same as the Head branch, 2 damage for magic and normal alike, but applied to
            // WalkBotController's hp field.
            GameController.Instance.SoundPlay("SoundHit");
            if (isMagicArrow)
            {
                col.GetComponentInParent<WalkBotController>().hp -= 2;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                GameController.Instance.SoundPlay("SoundMagicShot");
            }
            else
            {
                if (isFireArrow)
                {
                    Instantiate(GameController.Instance.fire, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundFire");
                }
                if (isBombArrow)
                {
                    Instantiate(GameController.Instance.explosion, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundExplosion");
                }
                gameObject.GetComponent<ArrowController>().enabled = false;
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.transform.parent = col.gameObject.transform;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                col.GetComponentInParent<WalkBotController>().hp -= 2;
                particle.GetComponent<Transform>().parent = col.gameObject.GetComponent<Transform>();
                gameObject.GetComponent<BoxCollider2D>().enabled = false;

                if (!isTranduil && !GameController.Instance.isRobinGood)
                {
                    GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
                }

                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                Destroy(gameObject);
            }
        }

        // Same as the Body branch: magic 2, normal 1.
        if (col.gameObject.CompareTag("BodyWalkBot") && !isEnemyArrow)
        {
            GameController.Instance.SoundPlay("SoundHit");
            if (isMagicArrow)
            {
                col.GetComponentInParent<WalkBotController>().hp -= 2;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                GameController.Instance.SoundPlay("SoundMagicShot");
            }
            else
            {
                if (isFireArrow)
                {
                    Instantiate(GameController.Instance.fire, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundFire");
                }
                if (isBombArrow)
                {
                    Instantiate(GameController.Instance.explosion, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundExplosion");
                }
                gameObject.GetComponent<ArrowController>().enabled = false;
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                gameObject.transform.parent = col.gameObject.transform;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
                col.GetComponentInParent<WalkBotController>().hp -= 1;
                particle.GetComponent<Transform>().parent = col.gameObject.GetComponent<Transform>();
                gameObject.GetComponent<BoxCollider2D>().enabled = false;

                if (!isTranduil && !GameController.Instance.isRobinGood)
                {
                    GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
                }

                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                Destroy(gameObject);

            }
        }

        // Enemy arrows on the player's head: magic costs 1 of hpArchery, a normal arrow 2. There
        // is no ChooseArrow call, because BotController.Shoot spawns the bot's next arrow itself.
        if (col.gameObject.CompareTag("PlayerHead") && isEnemyArrow)
        {
            GameController.Instance.SoundPlay("SoundHit");
            if (isMagicArrow)
            {
                GameController.Instance.hpArchery -= 1;
                GameController.Instance.SoundPlay("SoundMagicShot");
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
            }
            else
            {
                // Flames spawn here without the fire sound that the bot branches play.
                if (isFireArrow)
                {
                    Instantiate(GameController.Instance.fire, gameObject.transform.position, Quaternion.identity);
                }
                if (isBombArrow)
                {
                    Instantiate(GameController.Instance.explosion, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundExplosion");
                }
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                // Blood spawns exactly at the arrow here, with zero offset instead of the 0.2
                // shift used on bots.
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(0, 0, 0), Quaternion.identity);
                gameObject.transform.parent = col.gameObject.transform;
                GameController.Instance.hpArchery -= 2;
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                Destroy(gameObject);
            }

        }

        // A body hit costs the player 1 whether or not the arrow is magic.
        if (col.gameObject.CompareTag("PlayerBody") && isEnemyArrow)
        {
            GameController.Instance.SoundPlay("SoundHit");
            if (isMagicArrow)
            {
                GameController.Instance.hpArchery -= 1;
                GameController.Instance.SoundPlay("SoundMagicShot");
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(-0.2f, 0, 0), Quaternion.identity);
            }
            else
            {
                if (isFireArrow)
                {
                    Instantiate(GameController.Instance.fire, gameObject.transform.position, Quaternion.identity);
                }
                if (isBombArrow)
                {
                    Instantiate(GameController.Instance.explosion, gameObject.transform.position, Quaternion.identity);
                    GameController.Instance.SoundPlay("SoundExplosion");
                }
                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                GameObject particle = Instantiate(GameController.Instance.particleBlood, gameObject.GetComponent<Transform>().position - new Vector3(0, 0, 0), Quaternion.identity);
                gameObject.transform.parent = col.gameObject.transform;
                GameController.Instance.hpArchery -= 1;
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                Destroy(gameObject);
            }
        }

        // A non-magic enemy arrow turns the helm's body dynamic and pushes it by (-100, 100), up
        // and to the left. countFirstHat drops by one and the arrow is destroyed. A magic arrow
        // only triggers the clang.
        if (col.gameObject.CompareTag("LightHelm") && isEnemyArrow)
        {
            GameController.Instance.SoundPlay("SoundHitSword");
            if (!isMagicArrow)
            {
                col.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-100, 100));
                GameController.Instance.countFirstHat--;
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                Destroy(gameObject);
            }

        }

        // A FullHelm stops every non-magic arrow, player or enemy, with no damage dealt. Only
        // enemy arrows get the clang and a push before being frozen and destroyed.
        if (col.gameObject.CompareTag("FullHelm") && !isMagicArrow)
        {

            if (isEnemyArrow)
            {
                GameController.Instance.SoundPlay("SoundHitSword");
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-100, 100));
            }

            gameObject.GetComponent<ArrowController>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Destroy(gameObject);

        }

        // A player's non-magic arrow knocks off a bot's light helm unless GameController.isRambo
        // is set. Retagging the helm to Null means later arrows no longer treat it as a helm.
        if (col.gameObject.CompareTag("BotLightHelm") && !isEnemyArrow && !GameController.Instance.isRambo && !isMagicArrow)
        {
            if (!isEnemyArrow)
            {
                col.gameObject.tag = "Null";
                GameController.Instance.SoundPlay("SoundHitSword");
                col.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-100, 100));
                if (!isTranduil && !GameController.Instance.isRobinGood)
                {
                    GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
                }
               
                Destroy(gameObject);
            }
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }

        // Under the same conditions a BotFullHelm blocks the arrow: clang, next-arrow call, then
        // the arrow is disabled, frozen and destroyed. The helm itself does not move.
        if (col.gameObject.CompareTag("BotFullHelm") && !isEnemyArrow && !GameController.Instance.isRambo && !isMagicArrow)
        {

            if (!isEnemyArrow)
            {
                GameController.Instance.SoundPlay("SoundHitSword");
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-100, 100));
                Destroy(gameObject);
            }
            if (!isTranduil && !GameController.Instance.isRobinGood)
            {
                GameController.Instance.ChooseArrow(GameController.Instance.numArrow);
            }
            gameObject.GetComponent<ArrowController>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Destr();

        }
    }
    /// <summary>
    /// Public wrapper that destroys the arrow's GameObject; the BotFullHelm branch calls it.
    /// </summary>
    public void Destr()
    {
        Destroy(gameObject);
    }
}
