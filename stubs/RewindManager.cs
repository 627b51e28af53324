// Stand-in for the rewind package, placed in the play scene. Each frame while recording it keeps
// the slot arrays and the positions of the objects with a Rigidbody; while rewinding it writes
// them back newest first and holds at the oldest; frozen, it neither records nor plays back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RewindManager : MonoBehaviour
{
	public static bool[] MyRewindBool = new bool[16];
	public static float[] MyRewindFloat = new float[1];
	public static bool RewindStarted;
	static bool recording, frozen;

	class Snapshot
	{
		public bool[] slotBool;
		public float[] slotFloat;
		public Rigidbody[] bodies;
		public Vector3[] positions;
	}

	static readonly List<Snapshot> history = new List<Snapshot>();

	public static void StartRecord() { recording = true; }
	public static void StopRecord() { recording = false; }
	public static void StartRewind() { RewindStarted = true; }
	public static void StopRewind() { RewindStarted = false; }
	public static void FreezeAll() { frozen = true; }
	public static void UnfreezeAll() { frozen = false; }

	/// <summary>A new play scene starts with nothing recorded and its slots cleared.</summary>
	void Awake()
	{
		history.Clear();
		System.Array.Clear(MyRewindBool);
		System.Array.Clear(MyRewindFloat);
		RewindStarted = recording = frozen = false;
	}

	void Update()
	{
		if (frozen) return;
		if (RewindStarted)
		{
			if (history.Count == 0) return;
			Snapshot s = history[history.Count - 1];
			if (history.Count > 1) history.RemoveAt(history.Count - 1);
			s.slotBool.CopyTo(MyRewindBool, 0);
			s.slotFloat.CopyTo(MyRewindFloat, 0);
			for (int i = 0; i < s.bodies.Length; i++)
				if (s.bodies[i]) s.bodies[i].transform.position = s.positions[i];
		}
		else if (recording)
		{
			Rigidbody[] bodies = FindObjectsOfType<Rigidbody>();
			history.Add(new Snapshot { slotBool = (bool[])MyRewindBool.Clone(), slotFloat = (float[])MyRewindFloat.Clone(), bodies = bodies, positions = bodies.Select(b => b.transform.position).ToArray() });
		}
	}
}
