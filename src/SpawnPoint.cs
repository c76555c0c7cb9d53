using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject[] zomby;
    public float timer;
    float delay;

    void Start ()
    {
        timer = 0;
        delay = Random.Range(10, 30);
    }

    void Update ()
    {
        if (GameController.Instance.isZomby == true)
        {
            if (GameController.Instance.isNewZombie == true)
            {
                timer += Time.deltaTime;

                // The integer Range excludes 30 and is drawn once a spawn, so a spawn comes after
                // 10 to 29 seconds.
                if (timer >= delay)
                {
                    // No more spawns until a bot's death sets this again.
                    GameController.Instance.isNewZombie = false;
                    Instantiate(zomby[Random.Range(0, zomby.Length)], gameObject.transform.position, Quaternion.identity);
                    timer = 0;
                    delay = Random.Range(10, 30);
                }
            }
        }
    }
}
