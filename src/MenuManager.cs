using UnityEngine;

/// <summary>
/// Menu-scene manager: holds the coins between the shop and the rewards and saves them through
/// PlayerPrefs under the key that GameController reads.
/// </summary>
public class MenuManager : MonoBehaviour
{
    private static MenuManager instance;

    public int money;

    /// <summary>
    /// Lazy accessor: returns the scene's MenuManager, or creates an empty one on a new GameObject
    /// so callers never get null.
    /// </summary>
    public static MenuManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuManager>();

                if (instance == null)
                {
                    GameObject container = new GameObject("MenuManager");
                    instance = container.AddComponent<MenuManager>();
                }
            }

            return instance;
        }
    }

    void Start()
    {
        money = PlayerPrefs.GetInt("money", 0);
    }

    public void Save()
    {
        PlayerPrefs.SetInt("money", money);
    }
}
