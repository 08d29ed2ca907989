// Stand-in for UnityEngine.ParticleSystemRenderer: how a particle system would be drawn (nothing is drawn).
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
		public Mesh mesh;
	}
}
