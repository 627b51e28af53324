/*
 * Per-wheel state for tire marks and particle effects, with indexes and timers.
 */
using UnityEngine;

namespace EVP
{
	public class TireFxData
	{
		public TireMarksRenderer lastRenderer;
		public int lastMarksIndex=-1;
		public float marksDelta;
		public TireParticleEmitter lastEmitter;
		public float slipTime;
		public float lastParticleTime=-1f;
	}
	
}
