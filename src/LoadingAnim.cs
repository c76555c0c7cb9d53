/*
 * Cycles a Text component through texts, showing the next entry every delta seconds of unscaled
 * time, so it keeps running while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour {

	public string[] texts;
	public float delta = 0.5f;

	float nextTime;
	int i;

	Text txt;

	void Awake () {
		txt = GetComponent<Text>();
		// texts must hold at least one entry.
		txt.text = texts[i];
		nextTime = Time.unscaledTime + delta;
	}

	void Update () {
		if (nextTime < Time.unscaledTime) {
			i = (i + 1) % texts.Length;
			txt.text = texts[i];
            nextTime = Time.unscaledTime + delta;
		}
	}
}
