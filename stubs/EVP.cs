// Stand-in for the EVP vehicle physics package. No physics is simulated: the inputs are plain
// fields the game's controls write, and speed and speedAngle are the physics' readings, set by
// whoever plays the physics' part.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float throttleInput;
		public float brakeInput;
		public float handbrakeInput;
		public float steerInput;
		public float speed;
		public float speedAngle;
	}

	public class RigidbodyPause : MonoBehaviour
	{
		public bool pause;
	}

	public class TireMarksRenderer : MonoBehaviour { }
	public class TireParticleEmitter : MonoBehaviour { }
}
