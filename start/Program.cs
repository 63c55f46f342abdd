// The start: does the engine's part for the scripts in src/ and no more. It builds the Menu and
// GamePlay scenes as the editor would have saved them, runs frames, takes the player's taps, touches
// and the ball's bounces as typed commands, and prints the screen after each command.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		// Builders are keyed by scene name, and Engine.Frame runs one only when
		// Application.LoadLevel has left its name pending, so LoadLevel ("Menu") followed by one
		// Frame builds the menu before the first screen print.
		Engine.scenes ["Menu"] = BuildMenu;
		Engine.scenes ["GamePlay"] = BuildGamePlay;
		Application.LoadLevel ("Menu");
		Engine.Frame ();
		ShowScreen ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Only two-word commands or the lone word bounce get through; any other line prints
			// the usage, is not echoed and runs no frame, so it adds no "> " piece to the output
			// that the tests split on.
			if (words.Length != 2 && !(words.Length == 1 && words [0] == "bounce")) {
				Console.WriteLine ("commands: click HANDLER, touch X, bounce, wait S, net on, net off");
				continue;
			}
			Console.WriteLine ("> " + line);
			var frames = 1;
			switch (words [0]) {
			case "click":
				// The handler name goes as a message to the scripts of every active object, and
				// objects without such a method ignore it; the list is copied first because a
				// handler may load a scene or destroy objects, which changes Engine.objects.
				foreach (var target in Engine.objects.Where (o => o.activeInHierarchy).ToList ()) target.SendMessage (words [1], null);
				break;
			case "touch":
				Input.touches = new [] { new Touch { phase = TouchPhase.Began, position = new Vector3 (float.Parse (words [1]), 0, 0) } };
				break;
			case "bounce":
				Bounce ();
				break;
			case "wait":
				// The number of frames is S divided by the fixed 0.02 s step, rounded, and at
				// least 1: wait 0.5 runs 25 frames, and wait 0.001 rounds to 0 and still runs 1.
				frames = Math.Max (1, (int)Math.Round (float.Parse (words [1]) / Time.deltaTime));
				break;
			case "net":
				// Only the word off cuts the network; on or any other word makes it reachable.
				Application.internetReachability = words [1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			}
			// Every command runs at least one frame after its action, so a scene it loaded is
			// built and its handlers' effects show in the screen printed below.
			Engine.Frame ();
			Input.touches = new Touch [0];
			for (var i = 1; i < frames; i++) Engine.Frame ();
			ShowScreen ();
		}
	}

	static void BuildMenu () {
		Make<UserRecord> ("UserRecord");
		var sound = Make<Sound> ("Sound");
		// The four sounds are children of Sound, so they appear under it on the screen and go
		// wherever Sound goes.
		sound.audioBtnTap = Make<AudioSource> ("BtnTap", sound.transform);
		sound.audioBGM = Make<AudioSource> ("BGM", sound.transform);
		sound.audioPoint = Make<AudioSource> ("Point", sound.transform);
		sound.audioDie = Make<AudioSource> ("Die", sound.transform);
		Make<GameServices> ("GameServices");
		var music = new GameObject ("Music");
		Make<Image> ("Icon", music.transform).sprite = new Sprite { name = "Icon" };
		Make<Image> ("Muted", music.transform).sprite = new Sprite { name = "Muted" };
		// Menu gets the Music object, whose children are the Icon and Muted images that the sound
		// button switches between.
		Make<Menu> ("Menu").tempMusic = music;
		var banner = Make<Image> ("Banner");
		var logic = banner.gameObject.AddComponent<BannerLogic> ();
		// The five sprites are named Banner0 to Banner4, and the Image starts on the first.
		logic.banner = Enumerable.Range (0, 5).Select (i => new Sprite { name = "Banner" + i }).ToArray ();
		banner.sprite = logic.banner [0];
	}

	static void BuildGamePlay () {
		var manager = Make<GameManager> ("GameManager");
		manager.tempColor = new [] {
			new Material { name = "Red", color = new Color (1, 0, 0) },
			new Material { name = "Yellow", color = new Color (1, 1, 0) },
			new Material { name = "Green", color = new Color (0, 1, 0) },
			new Material { name = "Blue", color = new Color (0, 0, 1) }
		};
		manager.tempPoint = Make<Text> ("Score").gameObject;
		manager.tempGameOver = new GameObject ("GameOver");
		foreach (var panel in new [] { "ThisScore", "BestScore" }) {
			// Each panel gets a child Text named Value, giving GameOver, then ThisScore or
			// BestScore, then Value; the whole tree starts hidden.
			Make<Text> ("Value", Make<Transform> (panel, manager.tempGameOver.transform));
		}
		manager.tempGameOver.SetActive (false);
		var ring = Make<RotatePlayerByTouch> ("Ring").transform;
		// The ring's children follow tempColor order (Red, Yellow, Green, Blue), which is the
		// order Bounce indexes by quarter turn.
		foreach (var color in manager.tempColor) Make<Transform> (color.name, ring);
		var ball = Make<Rigidbody> ("Ball").gameObject;
		ball.AddComponent<MeshRenderer> ().material = manager.tempColor [0];
		ball.AddComponent<SphereCollider> ();
		var particle = new GameObject ("Particle");
		// Particle is taken out of Engine.objects, so it never prints and never gets frames; it
		// only serves as the original for Instantiate, whose copy prints as Particle(Clone).
		Engine.objects.Remove (particle);
		ball.AddComponent<Ball> ().tempParticle = particle;
		var tapToPlay = Make<Text> ("TapToPlay");
		tapToPlay.text = "Tap To Play";
		tapToPlay.gameObject.AddComponent<FlashingTextScript> ();
		Make<InGame> ("InGame");
	}

	/// <summary>
	/// Every GameObject already has a Transform, so Make&lt;Transform&gt; returns that one and
	/// gives a plain named node, while any other T is added.
	/// </summary>
	static T Make<T> (string name, Transform parent = null) where T : Component, new () {
		var made = new GameObject (name);
		made.transform.parent = parent;
		return made.GetComponent<T> () ?? made.AddComponent<T> ();
	}

	/// <summary>
	/// The ball lands on the ring's child at its count of quarter turns, then leaves it.
	/// </summary>
	static void Bounce () {
		var ring = GameObject.Find ("Ring");
		var ball = GameObject.Find ("Ball");
		if (ring == null || ball == null) {
			Console.WriteLine ("no ball on this screen");
			return;
		}
		// The z angle in quarter turns is rounded and taken mod 4: 270 gives 3 (Blue), 0 gives
		// Red, and 315 gives 3.5, which Math.Round takes to the even 4 and then 0 (Red).
		var segment = ring.transform.GetChild ((int)Math.Round (ring.transform.eulerAngles.z / 90) % 4).gameObject;
		Console.WriteLine ("bounce on " + segment.name);
		// When the ball's collider is off, the segment is still printed but neither message is
		// sent, so nothing happens.
		if (ball.GetComponent<SphereCollider> ().enabled) {
			var hit = new Collision { gameObject = segment };
			// Enter and Exit both arrive within this command, before the frame that follows it.
			ball.SendMessage ("OnCollisionEnter", hit);
			ball.SendMessage ("OnCollisionExit", hit);
		}
	}

	static void ShowScreen () {
		Console.WriteLine ("screen:");
		// Only roots are listed, and Show recurses into children, so objects taken out of
		// Engine.objects, such as Particle and destroyed ones, never print.
		foreach (var root in Engine.objects.Where (o => o.transform.parent == null)) Show (root.transform, "  ");
	}

	static void Show (Transform shown, string indent) {
		var item = shown.gameObject;
		// Returning before the children hides an inactive object's whole subtree, as with GameOver
		// until it is shown.
		if (!item.activeSelf) return;
		var line = indent + item.name;
		var text = item.GetComponent<Text> ();
		if (text != null) line += $" text \"{text.text}\" {text.color}";
		var image = item.GetComponent<Image> ();
		// A disabled Image still prints, as "image hidden", which is how the Muted icon reads
		// while sound is on.
		if (image != null) line += image.enabled ? " image " + image.sprite.name : " image hidden";
		var mesh = item.GetComponent<MeshRenderer> ();
		if (mesh != null) line += mesh.enabled ? " material " + mesh.material.name : " hidden";
		// A rotation of zero prints nothing, so an unturned ring is the bare line "Ring".
		if (shown.eulerAngles.z != 0) line += " rotation " + shown.eulerAngles.z;
		var body = item.GetComponent<Rigidbody> ();
		if (body != null) line += " velocity " + body.velocity;
		Console.WriteLine (line);
		foreach (var child in shown.children) Show (child, indent + "  ");
	}
}
