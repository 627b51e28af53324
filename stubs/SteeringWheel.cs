// Stand-in for the on-screen steering wheel: a drag turns it within its maximum angle, and
// GetClampedValue gives the turn as -1 to 1.
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
	public float maximumSteeringAngle = 200f;
	float wheelAngle;

	/// <summary>Turns the wheel by the dragged degrees, clockwise positive.</summary>
	public void Drag(float degrees)
	{
		wheelAngle = Mathf.Clamp(wheelAngle + degrees, -maximumSteeringAngle, maximumSteeringAngle);
	}

	public float GetClampedValue() { return wheelAngle / maximumSteeringAngle; }
}
