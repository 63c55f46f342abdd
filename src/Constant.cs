/*
 * Static state shared across scripts: score, game flags, banner index, turn speed and the
 * replays-before-ad counter.
 */
using UnityEngine;

public class Constant : MonoBehaviour {

	public static int POINT;
	public static bool GAME_OVER;
	public static bool START_FLAG;
	public static int BANNER_INDEX;

	public const float TURN_SPEED = 3f;
	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	public static int AD_COUNT = 2;
}
