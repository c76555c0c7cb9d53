/*
 * Records a tap event through LANRIDORFlurry, then opens a fixed YouTube channel link.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {

	public void OpenUrlYouTube()
	{
		LANRIDORFlurry.Instance.pSetEventStr("Tap YouTube MM");
		Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
	}
}
