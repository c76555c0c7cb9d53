/*
 * Drives a five-star rating row and routes the result: ratings below four open a feedback e-mail,
 * and four or five open the store listing. Awake resolves the contact address from the normalised
 * company name, and OnDisable resets the row. starsOn and starsOff are parallel arrays, index i
 * being star i+1, and both need at least five entries.
 */
using System;
using UnityEngine;

public class RateAs : MonoBehaviour {

	string email = "contact@mail.example";
	public UnityEngine.GameObject[] starsOn;
	public GameObject[] starsOff;

	private void OnDisable()
	{
		// Resets all five stars to off each time the object is disabled, so the row is empty when
		// shown again.
		for (int i = 0; i<5; i++)
		{
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}
	}

	private void Awake()
	{
		email = GetEmail();
	}

	/// <summary>
	/// Uses the same lowercase, trimmed, space-free key as BtnUrl, so the same case labels apply. A
	/// key with no case returns an empty string, which makes the mailto link below open with no
	/// recipient.
	/// </summary>
	private string GetEmail()
	{
		string comp = string.Empty;

		comp = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);
		switch (comp)
		{
			case "dorsatix":
				comp = "studio01@mail.example";
				break;

			case "sydavel":
				comp = "studio02@mail.example";
				break;

			case "fenvivo":
				comp = "studio03@mail.example";
				break;

			case "zendevex":
				comp = "studio04@mail.example";
				break;
				
			case "valdatix":
				comp = "studio05@mail.example";
				break;
				
			case "briberio":
				comp = "studio06@mail.example";
				break;

			case "galravo":
				comp = "studio07@mail.example";
				break;

			case "talnedex":
				comp = "studio09@mail.example";
				break;
				
			case "evvenor":
				comp = "studio10@mail.example";
				break;

			case "lanridor":
				comp = "studio11@mail.example";
				break;

			case "calrolor":
				comp = "studio12@mail.example";
				break;
				
			case "dralevan":
				comp = "studio13@mail.example";
				break;

			case "melvevan":
				comp = "studio14@mail.example";
				break;

			case "melleto":
				comp = "studio15@mail.example";
				break;

			case "talnelor":
				comp = "studio16@mail.example";
				break;

			case "galnonor":
				comp = "studio17@mail.example";
				break;

			case "lannovex":
				comp = "studio18@mail.example";
				break;

			case "fensazo":
				comp = "studio19@mail.example";
				break;

			case "branonex":
				comp = "studio20@mail.example";
				break;

			case "zenvidex":
				comp = "studio21@mail.example";
				break;

			case "torsavia":
				comp = "studio22@mail.example";
				break;

			case "norrotec":
				comp = "studio23@mail.example";
				break;

			case "dalbevex":
				comp = "studio24@mail.example";
				break;

			case "valreza":
				comp = "studio25@mail.example";
				break;

			case "calmevex":
				comp = "studio26@mail.example";
				break;

			case "obbeza":
				comp = "studio27@mail.example";
				break;

			case "ixsaro":
				comp = "studio28@mail.example";
				break;

			case "torrovik":
				comp = "studio29@mail.example";
				break;

			case "branotor":
				comp = "studio30@mail.example";
				break;

			case "quasato":
				comp = "studio08@mail.example";
				break;

			case "ixmeria":
				comp = "studio31@mail.example";
				break;

			default:
				comp = string.Empty;
				break;
		}
		return comp;
	}

    /// <summary>
    /// n is the number of stars tapped and must be between 0 and 5, because both loops index the
    /// five-entry arrays directly. For n = 3, stars 0 to 2 turn on, 3 and 4 turn off, and the
    /// e-mail branch is taken.
    /// </summary>
    public void RateAsButton(int n)
    {
	    for (int i = 0; i < n; i++ )
	    {
	        starsOn[i].SetActive(true);
	        starsOff[i].SetActive(false);
	    }

	    for (int i = n; i < 5; i++ )
	    {
	        starsOn[i].SetActive(false);
	        starsOff[i].SetActive(true);
	    }

	    // Compared against the raw companyName, not the normalised key, so only an exact
	    // "ValnoNix" takes the Amazon branch.
	    if (Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix")
	    {
	        if (n < 4)
	        {
	            Application.OpenURL("mailto:" + GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
	        }
	        else
	        {
	            // Ratings of four or five go to this app's Play Store listing.
	            Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
	        }
	    }
	    else
	    {
	        Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
	    }
    }
}
