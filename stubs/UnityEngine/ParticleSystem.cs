// A stand-in for the Unity engine, not the engine: a particle system's settings, with nothing drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public class ParticleSystem : Component {

		public EmissionModule emission = new EmissionModule();
		public VelocityOverLifetimeModule velocityOverLifetime = new VelocityOverLifetimeModule();
		public float startSpeed = 5;

		// A clone's settings are its own.
		internal override Component Copy () {
			ParticleSystem copy = (ParticleSystem)base.Copy();
			copy.emission = new EmissionModule { enabled = emission.enabled };
			copy.velocityOverLifetime = velocityOverLifetime.Copy();
			return copy;
		}

		public class EmissionModule {

			public bool enabled = true;
		}

		public class VelocityOverLifetimeModule {

			public bool enabled;
			public ParticleSystemSimulationSpace space;
			public MinMaxCurve x, y, z;

			internal VelocityOverLifetimeModule Copy () {
				return (VelocityOverLifetimeModule)MemberwiseClone();
			}
		}

		// Either a constant range or a curve scaled by a multiplier.
		public struct MinMaxCurve {

			public float constantMin, constantMax, curveMultiplier;
			public AnimationCurve curve;

			public MinMaxCurve (float min, float max) {
				constantMin = min;
				constantMax = max;
				curveMultiplier = 0;
				curve = null;
			}

			public MinMaxCurve (float multiplier, AnimationCurve curve) {
				constantMin = constantMax = 0;
				curveMultiplier = multiplier;
				this.curve = curve;
			}
		}
	}

	public enum ParticleSystemSimulationSpace { Local }

	public class AnimationCurve {

		public List<Keyframe> keys = new List<Keyframe>();

		public void AddKey (float time, float value) {
			keys.Add(new Keyframe { time = time, value = value });
		}
	}

	public struct Keyframe {

		public float time, value;
	}
}
