// The host: builds the levels as the engine's scenes held them, runs frames from the input typed
// on standard input, plays the engine's physics for the floor and the beam, and prints what a
// player would see.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Feeds typed input into the levels frame by frame and reports the result. The two static fields
/// carry contact state from one World pass to the next, so each exit message is sent only once
/// after its contact ends.
/// </summary>
public static class Program {

	/// <summary>
	/// Bodies that touched the floor on an earlier pass. The removal on leaving is what limits
	/// OnCollisionExit to one message per lift-off.
	/// </summary>
	static HashSet<Rigidbody> onFloor = new HashSet<Rigidbody>();
	/// <summary>
	/// Whether the sphere was inside the beam box on the previous pass. It gates OnTriggerExit the
	/// same way onFloor gates the collision exit.
	/// </summary>
	static bool sphereInBeam;

	public static void Main () {
		// Every float printed by Status uses a dot, whatever the machine's culture.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		// The flag is checked before the next line is read. The line whose frame asked to quit
		// still gets its status printed, and the loop then stops with input left unread.
		while (!Application.quitRequested && (line = System.Console.ReadLine()) != null) {
			Step(line);
			System.Console.WriteLine(Status());
		}
	}

	// Lists the levels in build order and loads the first.
	public static void Start () {
		// Build order is what the indexes mean: Scene.Load(0) builds Splash, and a level loaded by
		// index counts from here.
		Application.levels = new List<(string, System.Action)> { ("Splash", Splash), ("Game", Game) };
		// Cleared so that a second Start, as the tests make, does not inherit an earlier quit.
		Application.quitRequested = false;
		Scene.Load(0);
	}

	// One line of input: a number of frames (1 if none), the buttons and keys held through them,
	// down on the first, axes as Name=value (_ for a space), or a UI button click:Method[:arg].
	public static void Step (string line) {
		// Example: "18 Mouse_X=1 Jump" runs 18 frames with the axis "Mouse X" at 1 and Jump held,
		// and Jump counts as down only in the first frame.
		int frames = 1;
		Dictionary<string, float> axes = new Dictionary<string, float>();
		HashSet<string> pressed = new HashSet<string>();
		foreach (string word in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] parts = word.Split(':', '=');
			// Numbers are tried first, so a bare number is never taken as a key. If two numbers
			// appear, the last wins.
			if (int.TryParse(word, out int count)) {
				frames = count;
			} else if (parts[0] == "click") {
				// The UI buttons are wired to the level's LevelManager.
				typeof(LevelManager).GetMethod(parts[1]).Invoke(Object.FindObjectOfType<LevelManager>(), parts.Skip(2).ToArray());
			} else if (word.Contains('=')) {
				// Words are split on spaces, so an axis name carries '_' for its space:
				// "Mouse_Y=-10" gives "Mouse Y" = -10.
				axes[parts[0].Replace('_', ' ')] = float.Parse(parts[1], CultureInfo.InvariantCulture);
			} else {
				pressed.Add(word);
			}
		}
		// Set once for the whole line. Input.down is emptied at the end of each RunFrame, so
		// presses register as down in the first frame only.
		Input.Set(axes, pressed);
		for (int i = 0; i < frames; i++) {
			// A click has already run during parsing, before any of these frames. A level it asks
			// for is loaded at the end of the first frame.
			Scene.RunFrame();
			// The floor and beam are checked on positions after the frame's physics. Their
			// messages therefore reach scripts before the next frame's Update.
			World();
		}
	}

	// What the engine's physics would hold: a floor at y = 0 and a low beam a few steps ahead.
	static void World () {
		// Only gravity bodies rest on the floor.
		foreach (Rigidbody body in Scene.objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && b.useGravity)) {
			// A held drink, without gravity and with its collider off, is carried, not set down.
			Vector3 position = body.transform.position;
			// Example: a body at y = -0.1 falling at -3 is set to y = 0 with zero vertical speed.
			// It is told of the contact again on every pass while it stays there.
			if (position.y <= 0) {
				body.transform.position = new Vector3(position.x, 0, position.z);
				if (body.velocity.y < 0) body.velocity.y = 0;
				onFloor.Add(body);
				body.gameObject.SendMessage("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } } });
			} else if (onFloor.Remove(body)) {
				body.gameObject.SendMessage("OnCollisionExit");
			}
		}
		GameObject sphere = GameObject.Find("Uncrouch Sphere");
		if (sphere == null) return;
		Vector3 center = sphere.transform.position;
		// Open bounds: 1 < y < 2, 4 < z < 8, |x| < 5. Stay is sent on every pass inside, exit once
		// on leaving.
		bool inBeam = center.y > 1 && center.y < 2 && center.z > 4 && center.z < 8 && System.Math.Abs(center.x) < 5;
		if (inBeam) sphere.SendMessage("OnTriggerStay");
		else if (sphereInBeam) sphere.SendMessage("OnTriggerExit");
		sphereInBeam = inBeam;
	}

	public static string Status () {
		// In the splash level there is no Player, so only the level name and time are reported.
		string status = Application.levels[Application.loadedLevel].name + " t=" + Time.time.ToString("F2");
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null) return status;
		Vector3 velocity = player.GetComponent<Rigidbody>().velocity;
		PlayerMovement movement = player.GetComponent<PlayerMovement>();
		MouseLook look = movement.mainCamera.GetComponent<MouseLook>();
		status += " | player " + player.transform.position + " speed " + new Vector2(velocity.x, velocity.z).magnitude.ToString("F2")
			+ " scale y " + player.transform.localScale.y.ToString("F2") + (movement.grounded ? " grounded" : " in the air")
			+ " | look yaw " + look.currentYRotation.ToString("F1") + " pitch " + look.currentXRotation.ToString("F1")
			+ " | holding " + movement.currentObject
			+ " | fart meter " + GameObject.Find("Farting Meter").GetComponent<Slider>().value.ToString("F3")
			+ " drinking meter " + GameObject.Find("Drinking Meter").GetComponent<Slider>().value.ToString("F3")
			+ " drunk text " + (player.GetComponent<Player>().drunkText.activeSelf ? "shown" : "hidden");
		foreach (NPCSounds npc in Scene.objects.Select(o => o.GetComponent<NPCSounds>()).Where(n => n != null))
			status += " | " + npc.gameObject + " " + npc.transform.position + (npc.disgusted ? " disgusted" : "");
		return status + " | Alice " + GameObject.Find("Alice").transform.position
			+ " | waves " + Scene.objects.Count(o => o.GetComponent<Onda>() != null);
	}

	static void Splash () {
		new GameObject("Level Manager").AddComponent<LevelManager>().SplashtoStartDelay = 2;
	}

	// The Game scene, wired as in the Inspector.
	static void Game () {
		// The wave prefab: an asset, outside the scene.
		GameObject wave = new GameObject("Wave");
		// Kept out of Scene.objects so the prefab never runs, is never found, and is not counted
		// as a wave. Only its clones join the scene.
		Scene.objects.Remove(wave);
		ParticleSystem waveParticles = wave.AddComponent<ParticleSystem>();
		wave.AddComponent<Ps_circulo>().zvalue = 20;
		wave.AddComponent<Onda>();

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>().height = 2;
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.walkAcceleration = 2000;
		movement.jumpVelocity = 300;
		GameObject drunkText = new GameObject("Drunk Text");
		drunkText.SetActive(false);
		player.AddComponent<Player>().drunkText = drunkText;
		player.AddComponent<FartSmell>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerSounds>().playerSounds = new[] { new AudioClip("fart 1"), new AudioClip("fart 2"), new AudioClip("drink"), new AudioClip("drunk") };

		GameObject camera = Child(player, "Main Camera", new Vector3(0, 0, 0));
		camera.tag = "MainCamera";
		movement.mainCamera = camera;
		camera.AddComponent<MouseLook>();
		// Both emitters share this one prefab particle system.
		camera.AddComponent<WaveEmitter>().circulo = waveParticles;
		Sound(camera, "wave");
		Child(camera, "Sound Gun", new Vector3(0, 0, 0)).AddComponent<PistoladeSonido>().circulo = waveParticles;

		GameObject sphere = new GameObject("Uncrouch Sphere");
		sphere.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		sphere.AddComponent<UncrouchAuthorizer>().playerTransform = player.transform;
		movement.uncrouchAuthorizer = sphere;

		// The first drink is held; the other eight stand in two rows ahead, within reach of the start.
		for (int i = 0; i < 9; i++) {
			GameObject drink = new GameObject("Beer " + (i + 1));
			drink.tag = "Beer";
			// x cycles -1.5, -0.5, 0.5, 1.5 and z alternates 5, 5.5. Positions therefore repeat
			// every four: Beer 1, 5 and 9 share (-1.5, 0, 5).
			drink.transform.position = new Vector3(i % 4 - 1.5f, 0, 5 + i % 2 * 0.5f);
			drink.AddComponent<Rigidbody>();
			HoldObject hold = drink.AddComponent<HoldObject>();
			hold.collider = Child(drink, "Beer " + (i + 1) + " Collider", new Vector3(0, 0, 0));
			hold.collider.AddComponent<MeshCollider>();
			hold.beingHeld = i == 0;
		}
		// "Beer 1" rather than its collider child "Beer 1 Collider", since Find matches the whole
		// name.
		movement.currentObject = GameObject.Find("Beer 1");

		// The fart meter starts full, so a fart works at once.
		new GameObject("Farting Meter").AddComponent<Slider>().value = 1;
		new GameObject("Drinking Meter").AddComponent<Slider>();

		// The first vector is the start; the rest become waypoints, in order.
		Npc("NPC Near", new Vector3(3, 0, 3), new Vector3(3, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 3));
		Npc("NPC Far", new Vector3(40, 0, 40), new Vector3(44, 0, 40), new Vector3(44, 0, 44), new Vector3(40, 0, 44));

		GameObject alice = new GameObject("Alice");
		alice.AddComponent<Alice>().offset = 2;
		Sound(alice, "steps");

		new GameObject("Level Manager").AddComponent<LevelManager>();
	}

	/// <summary>
	/// The sound must exist before NPCSounds reads its AudioSource's clip. The waypoints are free
	/// objects, not children, so they stay put while the NPC moves.
	/// </summary>
	static void Npc (string name, Vector3 start, params Vector3[] points) {
		GameObject npc = new GameObject(name);
		npc.transform.position = start;
		Sound(npc, "disgust");
		npc.AddComponent<NPCSounds>().npcSounds = new[] { npc.GetComponent<AudioSource>().clip };
		npc.AddComponent<NavMeshAgent>();
		npc.AddComponent<Patrol>().points = points.Select((point, i) => {
			GameObject waypoint = new GameObject(name + " Point " + (i + 1));
			waypoint.transform.position = point;
			return waypoint.transform;
		}).ToArray();
		// The colliders sit on children. FartSmell's SendMessageUpwards still reaches NPCSounds on
		// the parent, once per collider.
		Child(npc, name + " Body", new Vector3(0, 1, 0)).AddComponent<CapsuleCollider>().height = 2;
		Child(npc, name + " Head", new Vector3(0, 1.8f, 0)).AddComponent<MeshCollider>();
	}

	/// <summary>
	/// The parent is set first, so localPosition is relative to the parent's transform.
	/// </summary>
	static GameObject Child (GameObject parent, string name, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static void Sound (GameObject owner, string clip) {
		owner.AddComponent<AudioSource>().clip = new AudioClip(clip);
	}
}
