using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject[] zomby;
    public float timer;

    void Start ()
    {
        timer = 0;
    }

    void Update ()
    {
        if (GameController.Instance.isZomby == true)
        {
            if (GameController.Instance.isNewZombie == true)
            {
                timer += Time.deltaTime;

                // The integer Range excludes 30 and is redrawn every frame, so a spawn comes after
                // 10 to 29 seconds.
                if (timer >= Random.Range(10, 30))
                {
                    // No more spawns until a bot's death sets this again.
                    GameController.Instance.isNewZombie = false;
                    Instantiate(zomby[Random.Range(0, zomby.Length)], gameObject.transform.position, Quaternion.identity);
                    timer = 0;
                }
            }
        }
    }
}
