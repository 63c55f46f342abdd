/*
 * Keeps a persistent audio holder that plays effects and loops background music only while the
 * stored MUSIC value is 0. Any other value mutes effects and stops the music on the next frame.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	internal static Sound instance;
	public AudioSource audioBtnTap, audioBGM, audioPoint, audioDie;

	void Awake() {
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (transform.gameObject);
	}

	internal void PlaySfx(AudioSource sfx) {
		if (UserRecord.GetMusic () == 0) {
			sfx.Play ();
		}
	}

	internal void StopSfx(AudioSource sfx) {
		if (UserRecord.GetMusic () == 0) {
			sfx.Stop ();
		}
	}

	void Update () {
		if (UserRecord.GetMusic () == 0) {
			if (!audioBGM.isPlaying) {
				audioBGM.Play ();
			}
		} else {
			audioBGM.Stop ();
		}
	}
}
