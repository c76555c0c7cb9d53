/*
 * Walks an enemy left each frame until it reaches x -4, where it attacks, spawns blood at the
 * archer and zeroes the archer's hp. At zero hp it plays its death sound once, lets GameController
 * accept a new zombie, and is destroyed two seconds later.
 */
using UnityEngine;

public class WalkBotController : MonoBehaviour
{
    static WalkBotController instance;

    /// <summary>
    /// Returns the cached instance, else the first found in the scene, else a new one.
    /// </summary>
    public static WalkBotController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<WalkBotController>();
                if (instance == null)
                {
                    GameObject container = new GameObject("WalkBotController");
                    instance = container.AddComponent<WalkBotController>();
                }
            }
            return instance;
        }
    }

    public bool zombi;
    public Animator anim;
    public float hp;
    public bool isDeath;
    public bool isAttack;
    float deathTimer;
    public bool isPoint;
    public bool isSound;
    float timer;

    void Start ()
    {
        hp = 2;
    }

    /// <summary>
    /// Only logs; the attack is driven by position in Update.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("PlayerZone"))
        {
            Debug.Log("ATTACK");
        }
    }

    void Update ()
    {
        if(isPoint)
        {
            timer += Time.deltaTime;
            // From 1.2 seconds after the attack began, a blood effect spawns every frame until 1.7
            // seconds, when the archer's hp is zeroed.
            if (timer >= 1.2f)
            {
                Instantiate(GameController.Instance.particleBlood, GameController.Instance.archery.transform.position, Quaternion.identity);
                if (timer >= 1.7f)
                {
                    GameController.Instance.hpArchery = 0;
                    Destroy(gameObject);
                    isPoint = false;
                    // Destroy waits for the end of the frame; the attack must not start again.
                    return;
                }
            }
        }

        // isPoint keeps the attack from restarting; isAttack also stops the walking below.
        if (gameObject.transform.position.x <= -4 && isPoint == false)
        {
            anim.SetFloat("Attack", 0.2f);
            isAttack = true;
            isPoint = true;

            if(isSound == false)
            {
                GameController.Instance.SoundPlay("SoundSword");
            }
        }  

        if (isDeath)
        {
            deathTimer += Time.deltaTime;

            if(deathTimer >= 2)
            {
                Destroy(gameObject);
            }
        }

        if(hp <= 0)
        {
            anim.SetBool("isDeath", true);
            isDeath = true;

            // isSound makes the death sound and the isNewZombie flag fire only on the first dead
            // frame.
            if(isSound == false)
            {
                if(zombi)
                {
                    GameController.Instance.SoundPlay("SoundDeathZombie");
                }
                else
                {
                    GameController.Instance.SoundPlay("SoundDeath1");
                }

                GameController.Instance.isNewZombie = true;
                isSound = true;
            }
        }
        else
        {
            if(isAttack == false && Time.deltaTime != 0)
            {
                // Speed is 1/80 unit per frame, so it depends on frame rate; zero deltaTime stops
                // it.
                transform.position = gameObject.transform.position + Vector3.left / 80;
            }
        }
    }
}
