/*
 * Blinks the attached Text by switching it between empty and its starting text every half second
 * for as long as the object is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlashingTextScript : MonoBehaviour {

	public static string textToFlash = "Tap To Play";
	private Text flashingText;
	private string blankText = string.Empty;

	private bool isBlinking = true;

	// Use this for initialization
	void Awake () {
		// textToFlash is static, so each instance overwrites the shared value with its own
		// starting text.
		textToFlash = string.Empty;
		flashingText = transform.GetComponent <Text> ();
		textToFlash = flashingText.text;
		StartCoroutine (BlinkText ());
	}

	public IEnumerator BlinkText() {
		while (isBlinking) {
			flashingText.text = blankText;
			yield return new WaitForSeconds (.5f);
			flashingText.text = textToFlash;
			yield return new WaitForSeconds (.5f);
		}
	}
}
