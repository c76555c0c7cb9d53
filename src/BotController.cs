/*
 * Drives one enemy archer. Start sets its HP and GameController.hpEnemyArchery to 2, aims the bow
 * and spawns an arrow in the hand. Update fires every 2 seconds while HP is above zero; each Shoot
 * launches the held arrow, then re-aims and spawns the next. Arrows and fire lower HP from
 * outside. Once HP reaches zero the bodys become dynamic, one death sound plays and the kill is
 * counted, and after a second the bot destroys itself.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    private static BotController instance;
    public GameObject hands;
    public GameObject[] arrowGameObject;
    public GameObject currentArrow;
    public GameObject hand;
    public GameObject[] bodys;
    public Transform transformBeforeShoot;
    public Transform transformAfterShoot;
    public Transform arrowPlace;
    public int numCurrentArrow;
    public float HP;
    public int scor;
    public bool isDeath;
    public float timerShoot;
    public float coefX;
    public float coefY;
    public float coefYY;
    public Transform bow;
    public float currentRotation;
    public float tor;
    public float deathTimer;
    public bool isUpShoot;
    public bool isSecondBot;
    public bool isSound;
    public int ind;
    float r;
    bool end;
    /// <summary>
    /// Returns the cached bot, else the first BotController found in the scene, else a new one on a
    /// fresh GameObject.
    /// </summary>
    public static BotController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BotController>();

                if (instance == null)
                {
                    // If it is still null, create a new instance
                    GameObject obj = new GameObject("BotController");
                    instance = obj.AddComponent<BotController>();
                }
                 


            }
            return instance;
        }
    }

    void Start()
    {
        scor = 0;
        deathTimer = 0;
        GameController.Instance.hpEnemyArchery = 2;

        HP = 2;
        timerShoot = 0;
        ChooseAngle();
        ChooseArrow();
        isSound = false;
        // A value from 0 to 99 that picks the death sound: below 50 plays SoundDeath, otherwise
        // SoundDeath1.
        ind = Random.Range(0, 100);

    }

    public void ChooseArrow()
    {
        if (GameController.Instance.countKills >= 20)
        {
            // After 20 kills, values 0 to 20 out of 100 (a 21% chance) pick any arrow prefab,
            // index 0 included; otherwise index 0 is used.
            if (Random.Range(0, 100) <= 20)
            {
                numCurrentArrow = Random.RandomRange(0, arrowGameObject.Length);
            }
            else
            {
                numCurrentArrow = 0;
            }
        }
        else
        {
            numCurrentArrow = 0;
        }

        // Parented to the hand so the held arrow follows the hand's movement.
        currentArrow = Instantiate(arrowGameObject[numCurrentArrow], arrowPlace.position, arrowPlace.rotation);
        currentArrow.GetComponent<Transform>().parent = hand.GetComponent<Transform>();


        if (isUpShoot)
        {
            currentArrow.GetComponent<ArrowController>().isEnemyArrow = true;
        }


    }

    /// <summary>
    /// r sets the bow tilt and also scales the vertical force in Shoot. The first bot tilts by r
    /// between -0.01 and 0.3, the second bot by half of r, and an up-shooting bot always uses 0.4.
    /// </summary>
    public void ChooseAngle()
    {
        if (!isUpShoot)
        {
            bow.localRotation = new Quaternion(0, 0, 0, 1);
            if (isSecondBot)
            {
                r = Random.Range(-0.01f, 0.3f);
                bow.localRotation = new Quaternion(bow.localRotation.x, bow.localRotation.y, bow.localRotation.z + r / 2, 1);
            }
            else
            {
                r = Random.Range(-0.01f, 0.3f);
                bow.localRotation = new Quaternion(bow.localRotation.x, bow.localRotation.y, bow.localRotation.z + r, 1);
            }
        }
        else
        {
            r = 0.4f;
            bow.localRotation = new Quaternion(bow.localRotation.x, bow.localRotation.y, r, 1);
        }
    }

    public void Shoot()
    {
        currentArrow.GetComponent<ArrowController>().isEnemyArrow = true;
        hand.GetComponent<Transform>().localPosition = transformBeforeShoot.localPosition;
        Rigidbody2D rb = currentArrow.GetComponent<Rigidbody2D>();
        rb.isKinematic = false;
        rb.AddTorque(tor);
        // Horizontal force is random between coefX*10 and coefY*10; vertical force is coefYY*r.
        // For example, coefX 20, coefY 30, coefYY 500 and r 0.2 give 200 to 300 across and 100 up.
        rb.AddForce(new Vector2(Random.Range(coefX * 10, coefY * 10), coefYY * r));
        ChooseAngle();
        ChooseArrow();
    }

    void Update()
    {
        if (isDeath)
        {
            if (GameController.Instance.isTwoBots)
            {
                GameController.Instance.isTwoBots = false;
            }
            if (isSecondBot)
            {
                

                    GameController.Instance.isTwoBots = false;
                

            }
            else
            {
                GameController.Instance.isTwoBots = false;
                
            }


            // Retagging bodys to Null stops arrows and fire from matching Body or Head on a dying
            // bot.
            foreach (GameObject a in bodys)
            {
                a.tag = "Null";

            }
            // This branch runs every frame for a second, so end keeps countKills from rising more
            // than once.
            if (!end)
            {
                end = true;
                GameController.Instance.countKills++;
            }

            deathTimer += Time.deltaTime;
            if (deathTimer >= 1f)
            {
                GameController.Instance.isZomby = false;
                if (!isSecondBot)
                {
                    // Only the first bot asks GameController for a replacement.
                    GameController.Instance.CreateNewBot();
                }
                deathTimer = 0;
                isDeath = false;
                Destroy(gameObject);
            }
        }

        if (HP <= 0)
        {
            foreach (GameObject a in bodys)
            {
                a.GetComponentInChildren<Rigidbody2D>().isKinematic = false;
            }
            if (ind < 50 && !isSound)
            {
                GameController.Instance.SoundPlay("SoundDeath");
                isSound = true;
            }
            else
            {
                if (ind >= 50 && !isSound)
                {
                    GameController.Instance.SoundPlay("SoundDeath1");
                    isSound = true;
                }
            }
            isDeath = true;
        }
        // The hand moves 0.01 per frame until its x is below transformAfterShoot's. From 0.5 to a
        // 0.3 target that takes about 21 frames, so the speed depends on frame rate.
        if (hand.GetComponent<Transform>().localPosition.x >= transformAfterShoot.localPosition.x)
        {
            hand.GetComponent<Transform>().localPosition = new Vector3(hand.GetComponent<Transform>().localPosition.x - 0.01f, hand.GetComponent<Transform>().localPosition.y, hand.GetComponent<Transform>().localPosition.z);
        }
        timerShoot += Time.deltaTime;
        // A dead bot shoots no more.
        if (timerShoot >= 2f && HP > 0)
        {
            timerShoot = 0;
            Shoot();

        }
    }
}
