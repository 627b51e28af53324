// Stand-in for the standard assets' follow camera: the target and the view it is set to; nothing
// is rendered, so the camera is not moved.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10f;
		public float height = 5f;
		public float angle;
	}
}
