using UnityEngine;

public class RotatePlayerByTouch : MonoBehaviour {

	private Camera camSimple;
	private Camera myCam;
	Vector3 screenPos;
	float angleOffset;
	bool flag = false;

	// Use this for initialization
	void Start () {
		camSimple = Camera.main;
		myCam = camSimple;
	}
	
	// Update is called once per frame
	void Update () {
		// Taps are ignored before Tap To Play and after game over.
		if (!Constant.GAME_OVER && Constant.START_FLAG) {
			// Only the start of a single-finger touch counts, so holding or dragging still gives
			// just one turn.
			if (Input.touchCount == 1) { //need only one finger to rotate
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					RotateCircle (Input.GetTouch (0).position);
				}
			}
		}
	
	}

	void RotateCircleBySensor(Vector3 value) {
		if (value.x >= 0.1 && value.x != 0) {
			transform.Rotate (0, 0, -(Constant.TURN_SPEED * Time.deltaTime));
		}
		if (value.x <= -0.1 && value.x != 0) {
			transform.Rotate (0, 0, (Constant.TURN_SPEED * Time.deltaTime));
		}
	}

	void RotateCircle (Vector3 pos) {
		// The tap's screen half picks the direction; each tap turns the ring by exactly a quarter
		// turn about z.
		if (pos.x < Screen.width/2) { //Rotate left
			transform.Rotate (0, 0, 90f);
		} else { //Rotate right
			transform.Rotate (0, 0, -90f);
		}
	}
}
