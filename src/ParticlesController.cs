/*
 * Destroys its own game object once accumulated frame time reaches maxTime.
 */
using UnityEngine;

public class ParticlesController : MonoBehaviour
{
    public float timer;
    public float maxTime;

    void Update ()
    {
        timer += Time.deltaTime;
        if(timer >= maxTime)
        {
            timer = 0;
            Destroy(gameObject);
        }
    }
}
