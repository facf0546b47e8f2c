// A stand-in for the Unity engine, not the engine: the one UI control the scripts read.
namespace UnityEngine.UI {

	public class Slider : MonoBehaviour {

		public float value;
	}
}
