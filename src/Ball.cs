/*
 * Bounces the ball and judges each landing once play has started. A landing on an object whose
 * name the ball's material name begins with scores a point; any other landing ends the game. Half
 * a second after each bounce, the ball steps one place through GameManager's four materials. Score
 * and game-over state live in Constant's static fields.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;


public class Ball : MonoBehaviour {

	private bool firstTimeVelocitySave = false;
	private Vector3 savedVelocity;
	private Rigidbody rigidbody;
	public GameObject tempParticle;

	private int colorIndex = 0;

	// Use this for initialization
	void Start () {
		rigidbody = transform.GetComponent<Rigidbody> ();
	}

    /// <summary>
    /// Upward speed is set to 6.5 on every hit before the start check, so the ball also bounces
    /// before play begins.
    /// </summary>
    void OnCollisionEnter(Collision coll) {
        transform.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x, 6.5f,
            transform.GetComponent<Rigidbody>().velocity.z);
        if (Constant.START_FLAG) {
			if (transform.GetComponent<MeshRenderer>().material.name.StartsWith(coll.gameObject.name)) {
				Sound.instance.PlaySfx (Sound.instance.audioPoint);
				Constant.POINT++;
				GameManager.instance.UpdateScore (transform.GetComponent<MeshRenderer>().material.color);
			} else {
				Sound.instance.PlaySfx (Sound.instance.audioDie);
				Constant.GAME_OVER = true;
                transform.GetComponent<MeshRenderer>().enabled = false;
                transform.GetComponent<SphereCollider>().enabled = false;
                Instantiate (tempParticle, this.transform.position, Quaternion.identity);
				GameManager.instance.Invoke ("GameOverLogic", 1);
			}
		}
	}

	void OnCollisionExit(Collision coll) {
		if (Constant.START_FLAG) {
			Invoke ("ChangeBallColor", 0.5f);
		}
	}

	void ChangeBallColor() {
		// Range(0, 2) yields 0 or 1, so each direction is equally likely; stepping down from 0
		// wraps to 3 and stepping up from 3 wraps to 0.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			colorIndex--;
			if (colorIndex < 0) {
				colorIndex = 3;
			}
		} else {
			colorIndex++;
			if (colorIndex > 3) {
				colorIndex = 0;
			}
		}
		transform.GetComponent<MeshRenderer> ().material = GameManager.instance.tempColor [colorIndex % 4];
	}

}
