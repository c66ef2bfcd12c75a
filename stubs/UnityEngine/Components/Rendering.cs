// Stand-in for the Unity engine: renderers, meshes, materials, sprites, textures and TextMesh (state only, nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true, useLightProbes = true, receiveShadows = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public Rendering.ReflectionProbeUsage reflectionProbeUsage = Rendering.ReflectionProbeUsage.BlendProbes;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Copies screen pixels into the texture; nothing is drawn here, so there are none to copy. As in Unity, the
		// screen can only be read at the end of a frame (after WaitForEndOfFrame).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (!Engine.drawing) Debug.LogError("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
		}

		// Uploads the pixels to the graphics card; there is none.
		public void Apply() { }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class CanvasRenderer : Component
	{
		float alpha = 1f;

		public void SetAlpha(float alpha) { this.alpha = alpha; }
		public float GetAlpha() { return alpha; }
	}
}
