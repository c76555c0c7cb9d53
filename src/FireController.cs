/*
 * Area effect spawned where an arrow hits. As plain fire it drains any bot or player part that
 * stays inside until it vanishes at 1.7 seconds. As an explosion it hits each entering part once
 * during the first second, and the object is destroyed at 2 seconds.
 */
using UnityEngine;

public class FireController : MonoBehaviour
{
    float timer;
    public bool isExplosion;
    public bool isFire;

    void Start()
    {
        if (isExplosion)
        {
            gameObject.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Runs every physics step for each overlapping collider. A bot part loses 0.01 per step and a
    /// player part 0.1, so at Unity's default 50 steps a second one player part loses about 5 per
    /// second.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (!isExplosion)
        {
            if (col.gameObject.CompareTag("Body") || col.gameObject.CompareTag("Head"))
            {
                if(col.gameObject.GetComponentInParent<WalkBotController>() != null)
                {
                    col.gameObject.GetComponentInParent<WalkBotController>().hp -= 0.01f;
                }
                else
                {
                    col.gameObject.GetComponentInParent<BotController>().HP -= 0.01f;
                }
                
            }
            if (col.gameObject.CompareTag("PlayerBody") || col.gameObject.CompareTag("PlayerHead"))
            {
                GameController.Instance.hpArchery -= 0.1f;
            }
        }
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (isExplosion)
        {
            // Explosion damage is counted per collider: a bot with both head and body inside loses
            // 2.
            if (col.gameObject.CompareTag("Body") || col.gameObject.CompareTag("Head") || col.gameObject.CompareTag("BodyWalkBot") || col.gameObject.CompareTag("HeadWalkBot"))
            {
                if (col.gameObject.GetComponentInParent<WalkBotController>() != null)
                {
                    col.gameObject.GetComponentInParent<WalkBotController>().hp -= 1;
                }
                else
                {
                    col.gameObject.GetComponentInParent<BotController>().HP -= 1;
                }
            }
            if (col.gameObject.CompareTag("PlayerBody") || col.gameObject.CompareTag("PlayerHead"))
            {
                GameController.Instance.hpArchery -= 1;
            }
        }
        
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (isExplosion)
        {
            // The collider switches off at 1 second so no later entrant is hit; the object itself
            // lasts until 2 seconds.
            if(timer >= 1)
            {
                if (isExplosion)
                {
                    gameObject.GetComponent<CircleCollider2D>().enabled = false;
                }
                if (timer >= 2)
                {
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            if (timer >=1.7f)
            {

                Destroy(gameObject);

            }
        }
        
    }
}
