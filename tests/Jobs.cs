// One short test a job, each driving the example's levels a line of input at a time.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the static scene, time and input. Parallel runs are therefore off, and each test
/// rebuilds the levels through Program.Start.
/// </summary>
public class Jobs {

	/// <summary>
	/// Captures console output, so the lines that AudioSource.Play writes can be counted.
	/// </summary>
	StringWriter output = new StringWriter();

	// Loads the Game level through the splash's button and runs its first frame.
	void Game () {
		// Set before Start, so nothing printed by the new level is missed.
		System.Console.SetOut(output);
		Program.Start();
		// The click line still runs one frame, at whose end the load happens. The next step runs
		// the Game level's first frame, where Awake and Start fire.
		Program.Step("click:LoadLevel:Game");
		Program.Step("1");
	}

	int Heard (string line) {
		// Split gives one more piece than there are matches. Example: "x a x" split on "x" gives
		// three pieces, so 2.
		return output.ToString().Split(line).Length - 1;
	}

	static float Speed (GameObject body) {
		Vector3 velocity = body.GetComponent<Rigidbody>().velocity;
		// Horizontal speed only; falling and jumping don't count.
		return new Vector2(velocity.x, velocity.z).magnitude;
	}

	static float Meter (string name) {
		return GameObject.Find(name).GetComponent<Slider>().value;
	}

	[Fact]
	public void WalkGoesWhereTheCameraLooksAtCappedSpeedAndStopsAndJumpsOnlyFromTheGround () {
		Game();
		GameObject player = GameObject.Find("Player");
		// The look test expects 10 frames at 1 to turn 50 degrees, so 18 frames turn 90. Walking
		// then heads along +x with z near 0.
		Program.Step("18 Mouse_X=1");
		Program.Step("50");
		Program.Step("100 Vertical=1");
		Assert.True(player.transform.position.x > 15);
		Assert.InRange(player.transform.position.z, -1, 1);
		// The cap of 12 plus one frame's push.
		Assert.InRange(Speed(player), 11, 13);
		// A hundred idle frames, two seconds, must let friction bring the player to rest.
		Program.Step("100");
		Assert.True(Speed(player) < 0.1f);

		Program.Step("Jump");
		Program.Step("5");
		Assert.True(player.transform.position.y > 0.5f);
		float rising = player.GetComponent<Rigidbody>().velocity.y;
		// A second Jump in the air must not add lift; gravity alone lowers the vertical speed.
		Program.Step("Jump");
		Assert.True(player.GetComponent<Rigidbody>().velocity.y < rising);
		Program.Step("100");
		// Grounded again only through World's OnCollisionStay once the player is back at y = 0.
		Assert.True(player.GetComponent<PlayerMovement>().grounded);
	}

	[Fact]
	public void CrouchShrinksAndSlowsAndStaysUnderTheBeamAfterRelease () {
		Game();
		GameObject player = GameObject.Find("Player");
		Program.Step("50 Crouch");
		Assert.InRange(player.transform.localScale.y, 0.29f, 0.31f);
		Program.Step("50");
		Assert.InRange(player.transform.localScale.y, 0.99f, 1);

		// Two seconds of crouched walking must end between z 4.5 and 7.5. That lies inside World's
		// beam box, z 4 to 8.
		Program.Step("100 Crouch Vertical=1");
		Assert.InRange(Speed(player), 1, 3);
		Assert.InRange(player.transform.position.z, 4.5f, 7.5f);
		Program.Step("50");
		// Released under the beam, the player must stay shrunk.
		Assert.True(player.transform.localScale.y < 0.8f);
	}

	[Fact]
	public void LookTurnsAndClampsPitchAndBobsOnlyWhileWalkingOnTheGround () {
		Game();
		MouseLook look = Object.FindObjectOfType<MouseLook>();
		// Pitch at 10 a frame overruns the limit, so the clamp at -90 is what is checked.
		Program.Step("10 Mouse_X=1 Mouse_Y=10");
		Program.Step("50");
		Assert.InRange(look.currentYRotation, 49.9f, 50.1f);
		Assert.InRange(look.currentXRotation, -90.1f, -89.9f);
		Program.Step("10 Mouse_Y=-10");
		Program.Step("50");
		Assert.InRange(look.currentXRotation, 89.9f, 90.1f);

		// The bob counter must stand still while idle, grow while walking, and freeze while
		// airborne after the jump.
		float bob = look.headbobStepCounter;
		Program.Step("50");
		Assert.Equal(bob, look.headbobStepCounter);
		Program.Step("50 Vertical=1");
		Assert.True(look.headbobStepCounter > bob + 1);
		Program.Step("Jump");
		bob = look.headbobStepCounter;
		Program.Step("20 Vertical=1");
		Assert.Equal(bob, look.headbobStepCounter);
	}

	[Fact]
	public void InteractNearAFreeDrinkDrinksTheHeldOneAndHoldsTheNew () {
		Game();
		PlayerMovement movement = Object.FindObjectOfType<PlayerMovement>();
		Transform camera = movement.mainCamera.transform;
		GameObject first = movement.currentObject;
		Program.Step("Interact");
		GameObject second = movement.currentObject;
		Assert.NotEqual(first, second);
		Assert.DoesNotContain(first, Scene.objects);
		Assert.True(second.GetComponent<HoldObject>().beingHeld);
		Program.Step("50");
		// One eighth per drink, so the eighth drink in the next test fills the meter.
		Assert.Equal(0.125f, Meter("Drinking Meter"));
		Assert.Equal(1, Heard("Player plays drink"));
		// The held drink stays on the layer where it isn't detected.
		Assert.Equal(8, second.layer);
		// The player faces +z, so the held drink rides about 0.5 ahead of the camera along z.
		Assert.InRange(second.transform.position.z - camera.position.z, 0.4f, 0.6f);

		// Two seconds backing away leave no free drink in reach. That Interact must change neither
		// the held drink nor the meter.
		Program.Step("100 Vertical=-1");
		Program.Step("Interact");
		Program.Step("2");
		Assert.Equal(second, movement.currentObject);
		Assert.Equal(0.125f, Meter("Drinking Meter"));
		Assert.Equal(1, Heard("Player plays drink"));
	}

	[Fact]
	public void EightDrinksMakeThePlayerDrunkFor20Seconds () {
		Game();
		for (int i = 0; i < 8; i++) {
			Program.Step("Interact");
			Program.Step("2");
		}
		Assert.Equal(8, Heard("Player plays drink"));
		Assert.Equal(1, Heard("Player plays drunk"));
		Assert.True(Object.FindObjectOfType<Player>().drunkText.activeSelf);
		// Twenty seconds are 1000 frames of 0.02 s. The two checks fall on either side of the
		// frame where being drunk ends.
		Program.Step("998");
		Assert.Equal(1, Meter("Drinking Meter"));
		Program.Step("1");
		Assert.Equal(0, Meter("Drinking Meter"));
		Assert.False(Object.FindObjectOfType<Player>().drunkText.activeSelf);
	}

	[Fact]
	public void FartWithAFullMeterPlaysAFartAndEmptiesIt () {
		Game();
		Program.Step("Fart");
		Assert.Equal(0, Meter("Farting Meter"));
		Assert.Equal(1, Heard("Player plays fart"));
		// The meter is now empty, so the second Fart plays nothing.
		Program.Step("Fart");
		Assert.Equal(1, Heard("Player plays fart"));
	}

	[Fact]
	public void AFartDisgustsTheNearNpcOnceAndNotTheFarOne () {
		Game();
		// From the origin, NPC Near's body child is about 4.36 away and its head about 4.61, both
		// within the radius of 5. NPC Far is over 50 away. Two colliders pass the smell up, yet
		// disgust must play once.
		Program.Step("Fart");
		Assert.True(GameObject.Find("NPC Near").GetComponent<NPCSounds>().disgusted);
		Assert.Equal(1, Heard("NPC Near plays disgust"));
		Assert.False(GameObject.Find("NPC Far").GetComponent<NPCSounds>().disgusted);
		Assert.Equal(0, Heard("NPC Far plays disgust"));
	}

	[Fact]
	public void PatrolWalksItsPointsInOrderRoundAndRound () {
		Game();
		GameObject npc = GameObject.Find("NPC Near");
		NavMeshAgent agent = npc.GetComponent<NavMeshAgent>();
		Vector3[] points = npc.GetComponent<Patrol>().points.Select(p => p.position).ToArray();
		// The first destination is the one set in the level's first frame. A new one is recorded
		// each time it changes.
		Vector3[] visited = { agent.destination };
		for (int i = 0; i < 1000 && visited.Length < 5; i++) {
			Program.Step("1");
			if (agent.destination.Equals(visited.Last())) continue;
			// The NPC must be within 0.6 of a point before the next one is chosen.
			Assert.True(Vector3.Distance(npc.transform.position, visited.Last()) < 0.6f);
			visited = visited.Append(agent.destination).ToArray();
		}
		Assert.Equal(new[] { points[0], points[1], points[2], points[0], points[1] }, visited);
	}

	[Fact]
	public void CompanionKeepsItsOffsetAndStepsAt5SecondsThenEvery4 () {
		Game();
		Transform alice = GameObject.Find("Alice").transform, player = GameObject.Find("Player").transform;
		Program.Step("50 Vertical=1 Horizontal=1");
		// Counting the first Game frame, 246 frames are 4.92 s and 256 are 5.12 s. The next checks
		// are 446 frames (8.92 s) and 456 (9.12 s), which bracket steps at 5 and 9 seconds.
		Program.Step("195");
		Assert.Equal(player.position.x + 2, alice.position.x, 3);
		Assert.Equal(player.position.z, alice.position.z, 3);
		Assert.Equal(0, Heard("Alice plays steps"));
		Program.Step("10");
		Assert.Equal(1, Heard("Alice plays steps"));
		Program.Step("190");
		Assert.Equal(1, Heard("Alice plays steps"));
		Program.Step("10");
		Assert.Equal(2, Heard("Alice plays steps"));
	}

	[Fact]
	public void AClickSendsACircularWaveFromEachEmitterThatIsGone6SecondsLater () {
		Game();
		Transform camera = GameObject.FindWithTag("MainCamera").transform;
		Program.Step("Mouse0");
		Program.Step("1");
		Assert.Equal(1, Heard("Main Camera plays wave"));
		ParticleSystem[] waves = Scene.objects.Select(o => o.GetComponent<ParticleSystem>()).Where(p => p != null).ToArray();
		// Two clones, one from each emitter; the prefab is outside Scene.objects and isn't
		// counted.
		Assert.Equal(2, waves.Length);
		ParticleSystem free = waves.Single(w => w.transform.parent == null);
		Assert.True(Vector3.Distance(camera.position, free.transform.position) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), free.transform.rotation * new Vector3(0, 0, 1)) < 0.001f);
		Assert.Single(waves, w => w.transform.parent == camera);
		foreach (ParticleSystem wave in waves) {
			ParticleSystem.VelocityOverLifetimeModule velocity = wave.velocityOverLifetime;
			Assert.Equal(0, wave.startSpeed);
			Assert.Equal((10, 20), (velocity.z.constantMin, velocity.z.constantMax));
			Assert.Equal(10, velocity.x.curveMultiplier);
			// Sine and cosine over one full turn make x and y trace a circle, while z spreads
			// between 10 and 20.
			Assert.All(velocity.x.curve.keys, k => Assert.Equal(Mathf.Sin(k.time * 2 * Mathf.PI), k.value, 4));
			Assert.All(velocity.y.curve.keys, k => Assert.Equal(Mathf.Cos(k.time * 2 * Mathf.PI), k.value, 4));
		}
		// With removal due six seconds, 300 frames, after the click frame, these 299 frames keep
		// the waves. The next two pass that mark.
		Program.Step("298");
		Assert.Equal(2, Scene.objects.Count(o => o.GetComponent<Onda>() != null));
		Program.Step("2");
		Assert.Equal(0, Scene.objects.Count(o => o.GetComponent<Onda>() != null));
	}

	[Fact]
	public void LevelsMoveOnRestartLoadByNameAndQuit () {
		System.Console.SetOut(output);
		Program.Start();
		// The splash delay is 2 seconds: 99 frames are 1.98 s, and two more reach 2.02 s.
		Program.Step("99");
		Assert.Equal(0, Application.loadedLevel);
		Program.Step("2");
		Assert.Equal(1, Application.loadedLevel);

		Program.Step("Fart");
		GameObject player = GameObject.Find("Player");
		// A restart builds fresh objects, so there is a new Player and the emptied meter is full
		// again.
		Program.Step("click:RestartLevel");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotEqual(player, GameObject.Find("Player"));
		Assert.Equal(1, Meter("Farting Meter"));
		player = GameObject.Find("Player");
		// An unknown level is logged and ignored, so the same Player remains.
		Program.Step("click:LoadLevel:Nowhere");
		Assert.Equal(player, GameObject.Find("Player"));
		Program.Step("click:LoadLevel:Splash");
		Assert.Equal(0, Application.loadedLevel);

		// The quit click's frame runs and its status prints. The loop then ends before reading
		// "200", so the splash level stays loaded.
		System.Console.SetIn(new StringReader("click:QuitRequest\n200\n"));
		Program.Main();
		Assert.Equal(0, Application.loadedLevel);
	}
}
