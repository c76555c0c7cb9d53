/*
 * Holds reward and price settings in one object kept across scene loads, and offers a reset that
 * deletes all PlayerPrefs and reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadParametrs : MonoBehaviour
{
    public static LoadParametrs Instance;

    [Header("Revard")]
    public int amazonMoney;

    [Header("Healm")]
    public int[] moneyHealm;

    [Header("Speare")]
    public int[] moneySpeare;

    /// <summary>
    /// The first instance persists; later copies destroy themselves.
    /// </summary>
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Cleare()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
    }

    public void AdMoney()
    {
        MenuManager.Instance.money += 10000;
        MenuManager.Instance.Save();
    }
}
