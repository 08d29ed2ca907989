// Stand-in for UnityEngine.ParticleSystem: keeps its settings and whether it plays; no particles are
// simulated, so it holds none.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position, velocity;
		}

		bool playing;
		public float emissionRate = 10f, gravityModifier, startDelay;
		public bool enableEmission = true;
		public Color startColor = Color.white;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Always 0 in this stub, since Emit and Play create no particles, unlike Unity's live
		/// count.
		/// </summary>
		public int particleCount { get { return 0; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = true;
			else playing = true;
		}
		public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
		public int GetParticles(Particle[] particles) { return 0; }
		public void SetParticles(Particle[] particles, int size) { }
	}
}
