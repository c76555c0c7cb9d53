/*
 * Opens external links for menu buttons: a privacy policy page, and either this app's own store
 * listing or a developer catalogue page. Start turns Application.companyName into a lowercase key
 * kept in companyName, and both button handlers switch on that key, so Start must run before
 * either handler is used. OpenPolicy prefers the URL returned by GBNHZinit and falls back to a
 * per-company table only when that string is shorter than ten characters. OpenGameURL picks the
 * single-app listing or the catalogue by the serialized isMoreGames flag, and logs an event
 * through LANRIDORFlurry only on the catalogue path.
 */
using System;
using UnityEngine;

public class BtnUrl : MonoBehaviour
{
	/// <summary>
	/// Set per button in the Inspector: true sends OpenGameURL to the company's catalogue page and
	/// logs a tap, false opens this app's own store listing.
	/// </summary>
	[SerializeField]
	private bool isMoreGames;
	/// <summary>
	/// Key shared by both handlers; it is null until Start runs, and a null switch value matches no
	/// case label, so a tap before Start skips every table entry.
	/// </summary>
	private string companyName;

	public void Start()
	{
		// Lowercased, trimmed and with spaces removed, so "Bel Devel " becomes "zendevex"; every
		// case label below must be written in that form. It is only set in Start, so the buttons
		// rely on Start having run first.
		companyName = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);
	}

	#region Policy

	/// <summary>
	/// Opens the privacy policy, taking the URL from GBNHZinit.GetPrivacyPolicyUrl and using the
	/// per-company table below only as a fallback.
	/// </summary>
	public void OpenPolicy()
	{
		string policyStr = GBNHZinit.GetPrivacyPolicyUrl();

		// A string of ten or more characters is opened unchanged; anything shorter, such as an
		// empty string, is replaced when companyName has a case. With no matching case the short
		// value is opened as it is, so each new company needs an entry here.
		if (policyStr.Length < 10)
		{
			switch (companyName)
			{
				// Labels must match the normalised key exactly, all lowercase with no spaces; a
				// label with capitals or spaces can never match.
				case "dorsatix":
					policyStr = "https://studio01.example/privacy-policy";
					break;
					
				case "sydavel":
					policyStr = "http://studio02.example/privacy-policy";
					break;

				case "fenvivo":
					policyStr = "https://studio03.example/privacy-policy";
					break;

				case "zendevex":
					policyStr = "https://studio04.example/privacy-policy";
					break;
					
				case "valdatix":
					policyStr = "https://studio05.example/privacy-policy";
					break;
					
				case "briberio":
					policyStr = "https://studio06.example/privacy-policy";
					break;

				case "galravo":
					policyStr = "http://studio07.example/privacy-policy";
					break;

				case "quasato":
					policyStr = "https://studio08.example/privacy-policy";
					break;

				case "talnedex":
					policyStr = "http://studio09.example/privacy-policy";
					break;
					
				case "evvenor":
					policyStr = "https://studio10.example/privacy-policy";
					break;

				case "lanridor":
					policyStr = "http://studio11.example/privacy-policy";
					break;

				case "calrolor":
					policyStr = "https://studio12.example/privacy-policy";
					break;
					
				case "dralevan":
					policyStr = "https://studio13.example/privacy-policy";
					break;

				case "melvevan":
					policyStr = "https://studio14.example/privacy-policy";
					break;

				case "melleto":
					policyStr = "https://studio15.example/privacy-policy";
					break;

				case "talnelor":
					policyStr = "http://studio16.example/privacy-policy";
					break;

				case "galnonor":
					policyStr = "https://studio17.example/privacy-policy";
					break;

				case "lannovex":
					policyStr = "https://studio18.example/privacy-policy";
					break;

				case "fensazo":
					policyStr = "http://studio19.example/privacy-policy";
					break;

				case "branonex":
					policyStr = "https://studio20.example/privacy-policy";
					break;

				case "zenvidex":
					policyStr = "http://studio21.example/privacy-policy";
					break;

				case "torsavia":
					policyStr = "https://studio22.example/privacy-policy";
					break;

				case "norrotec":
					policyStr = "https://studio23.example/privacy-policy";
					break;

				case "dalbevex":
					policyStr = "http://studio24.example/privacy-policy";
					break;

				case "valreza":
					policyStr = "https://studio25.example/privacy-policy";
					break;

				case "calmevex":
					policyStr = "https://studio26.example/privacy-policy";
					break;

				case "obbeza":
					policyStr = "http://studio27.example/privacy-policy";
					break;

				case "ixsaro":
					policyStr = "https://studio28.example/privacy-policy";
					break;

				case "torrovik":
					policyStr = "https://studio29.example/privacy-policy";
					break;

				case "branotor":
					policyStr = "https://studio30.example/privacy-policy";
					break;

				case "ixmeria":
					policyStr = "http://studio31.example/privacy-policy";
					break;
			}
		}

		// Reached on every path, so the platform receives either the table URL or the unchanged
		// remote string.
		Application.OpenURL(policyStr);
	}

	#endregion

	#region GameURL

	/// <summary>
	/// Opens either this app's store listing or the company's catalogue, depending on isMoreGames;
	/// it relies on Start having set companyName.
	/// </summary>
	public void OpenGameURL()
	{
		// Stays empty when the catalogue table has no case for the key, and that empty string is
		// then opened.
		string gameUrl = string.Empty;

		if (!isMoreGames)
		{
			switch (companyName)
			{
				// The "valnonix" key points to the Amazon store, and every other key points to the
				// Android market, so any new key that is not on Google Play needs its own case
				// here.
				case "valnonix":
					// The app is identified by its bundle id: for bundleIdentifier
					// com.example.game this builds a link ending in ?p=com.example.game.
					gameUrl = "http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier;
					break;
				default:
					gameUrl = "market://details?id=" + Application.bundleIdentifier;
					break;
			}
		}
		else
		{
			// This table has no "melvevan" case, so that company opens an empty URL here while
			// still having a policy URL and an e-mail.
			switch (companyName)
			{
				case "valnonix":
					gameUrl = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Studio32&node=2350149011";
					break;

				case "dorsatix":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio01";
					break;

				case "sydavel":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio02";
					break;

				case "fenvivo":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio03";
					break;

				case "zendevex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio04";
					break;
					
				case "valdatix":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio05";
					break;
					
				case "briberio":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio06";
					break;

				case "galravo":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio07";
					break;

				case "quasato":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio08";
					break;

				case "talnedex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio09";
					break;
					
				case "evvenor":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio10";
					break;

				case "lanridor":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio11";
					break;

				case "calrolor":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio12";
					break;
					
				case "dralevan":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio13";
					break;

				case "melleto":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio15";
					break;

				case "talnelor":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio16";
					break;

				case "galnonor":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio17";
					break;

				case "lannovex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio18";
					break;

				case "fensazo":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio19";
					break;

				case "branonex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio20";
					break;

				case "zenvidex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio21";
					break;

				case "torsavia":
					// This entry and "branotor" use the dev?id= form rather than developer?id=;
					// leave the format of each link as it is.
					gameUrl = "https://play.google.com/store/apps/dev?id=STUDIO22_DEVELOPER_ID";
					break;

				case "norrotec":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio23";
					break;

				case "dalbevex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio24";
					break;

				case "valreza":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio25";
					break;

				case "calmevex":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio26";
					break;

				case "obbeza":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio27";
					break;

				case "ixsaro":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio28";
					break;

				case "torrovik":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio29";
					break;

				case "branotor":
					gameUrl = "https://play.google.com/store/apps/dev?id=STUDIO30_DEVELOPER_ID";
					break;

				case "ixmeria":
					gameUrl = "https://play.google.com/store/apps/developer?id=Studio31";
					break;
			}

			// Logged after the switch, whether or not the key matched, and before the URL opens;
			// the single-app listing path sends no event.
			LANRIDORFlurry.Instance.pSetEventStr("Tap More Games MM");
		}

		// Both branches end here, so every tap opens something, even an empty string.
		Application.OpenURL(gameUrl);
	}

	#endregion
}
