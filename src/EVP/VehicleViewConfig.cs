/*
 * Component holding a vehicle's view transforms plus camera distance, height and damping values.
 */
using UnityEngine;

namespace EVP
{
	public class VehicleViewConfig : MonoBehaviour
	{
		public Transform lookAtPoint;
		public Transform driverView;
		public float viewMinHeight;
		public float viewDistance=10f;
		public float viewHeight=3.5f;
		public float viewDamping=3.0f;
		public float viewMinDistance=3.8f;
	}
}
