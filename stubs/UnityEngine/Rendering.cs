// Stand-in for Unity's rendering pieces (UnityEngine): renderers, sprites, materials and textures
// (blank: they keep what they are given; nothing is drawn), and the legacy particle emitter.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;

		// The renderer's own material, made blank on first use.
		public Material material
		{
			get
			{
				if (ownMaterial == null) ownMaterial = new Material { name = gameObject.name + " (Instance)" };
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class ParticleEmitter : Component
	{
		internal int emitted;

		// One burst of particles; counted, not drawn.
		public void Emit() { emitted++; }
	}
}
