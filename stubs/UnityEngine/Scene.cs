// A stand-in for the Unity engine, not the engine: the running scene, its frames, time, input and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Scene {

		public static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<Object, int> destroyAt = new Dictionary<Object, int>();
		internal static List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();
		internal static List<(MonoBehaviour behaviour, string methodName, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
		internal static int pendingLevel = -1;
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

		// For the host: replaces the whole scene with that level of Application.levels at once.
		public static void Load (int index) {
			objects.Clear();
			destroyAt.Clear();
			coroutines.Clear();
			invokes.Clear();
			awoken.Clear();
			started.Clear();
			Application.loadedLevel = index;
			Application.levels[index].build();
		}

		// For the host: one frame of the game.
		public static void RunFrame () {
			Time.frameCount++;
			List<GameObject> live = objects.Where(o => o.activeSelf).ToList();
			List<MonoBehaviour> behaviours = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours) if (awoken.Add(behaviour)) Call(behaviour, "Awake", null);
			foreach (MonoBehaviour behaviour in behaviours) if (started.Add(behaviour)) Call(behaviour, "Start", null);
			foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "Update", null);
			foreach (var coroutine in coroutines.Where(c => c.frame <= Time.frameCount).ToList()) {
				coroutines.Remove(coroutine);
				Resume(coroutine.routine);
			}
			foreach (var invoke in invokes.Where(i => i.frame <= Time.frameCount).ToList()) {
				invokes.Remove(invoke);
				Call(invoke.behaviour, invoke.methodName, null);
			}
			foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "LateUpdate", null);
			foreach (Component component in live.SelectMany(o => o.components)) component.Simulate();
			foreach (Object obj in destroyAt.Where(d => d.Value <= Time.frameCount).Select(d => d.Key).ToList()) {
				destroyAt.Remove(obj);
				Remove((GameObject)obj);
			}
			Input.down.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
			pendingLevel = -1;
		}

		// Calls a script's method by name, private ones too, with value when the method takes one.
		internal static void Call (MonoBehaviour behaviour, string methodName, object value) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
		}

		// Runs a coroutine to its next yield; a WaitForSeconds waits game time, anything else one frame.
		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add((routine, routine.Current is WaitForSeconds wait ? FramesAfter(wait.seconds) : Time.frameCount + 1));
		}

		internal static int FramesAfter (float seconds) {
			return Time.frameCount + (int)Math.Round(seconds / Time.deltaTime);
		}

		static void Remove (GameObject obj) {
			objects.Remove(obj);
			obj.transform.parent = null;
			foreach (Transform child in obj.transform.children.ToList()) Remove(child.gameObject);
		}
	}

	public static class Time {

		public const float deltaTime = 0.02f;
		internal static int frameCount;

		public static float time {
			get { return frameCount * deltaTime; }
		}
	}

	public enum KeyCode { Mouse0 }

	public static class Input {

		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();

		// For the host: the axes and the buttons and keys held from now on; each is down in the next frame only.
		public static void Set (Dictionary<string, float> axisValues, HashSet<string> pressed) {
			axes = axisValues;
			held = pressed;
			down = new HashSet<string>(pressed);
		}

		public static float GetAxis (string axisName) {
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}

		public static bool GetButton (string buttonName) {
			return held.Contains(buttonName);
		}

		public static bool GetButtonDown (string buttonName) {
			return down.Contains(buttonName);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key.ToString());
		}
	}

	public static class Application {

		// For the host: the build's levels in order, each a name and what builds its objects.
		public static List<(string name, Action build)> levels = new List<(string, Action)>();
		// For the host: Quit was asked.
		public static bool quitRequested;

		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame; a level not in the list is logged and ignored.
		public static void LoadLevel (string name) {
			int index = levels.FindIndex(level => level.name == name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded: it is not in the build's level list");
			else LoadLevel(index);
		}

		public static void LoadLevel (int index) {
			if (index < 0 || index >= levels.Count) Debug.Log("Level " + index + " couldn't be loaded: it is not in the build's level list");
			else Scene.pendingLevel = index;
		}

		public static void Quit () {
			quitRequested = true;
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Random {

		static System.Random generator = new System.Random();

		// max is never returned.
		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}
	}
}
