/*
 * Activates button on the fifth press whose id differs from the previous id; curid starts at 1.
 */
using UnityEngine;

public class CheatsOn : MonoBehaviour
{

    public GameObject button;
    int count;
    int curid = 1;
    public void PressButton(int id)
    {

        if (curid != id)
        {
			count++;

            if (count == 5)
            {
                button.SetActive(true);

            }
            curid = id;
        }

    }

}
