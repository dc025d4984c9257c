// Stand-in for the Unity engine (UnityEngine): Camera and the rendering, audio, animation, particle and collider components and assets, as plain data holders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

		/// <summary>The first enabled, active camera tagged "MainCamera".</summary>
		public static Camera main => Engine.cameras.FirstOrDefault(c => c && c.isActiveAndEnabled && c.CompareTag("MainCamera"));

		/// <summary>Projects through the camera's pose and field of view (or orthographic size) onto its screen rect; z = depth in front.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z;
			float nx = l.x / (halfH * aspect), ny = l.y / halfH;
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			return new Vector3(rect.x * Screen.width + (nx + 1) * 0.5f * w, rect.y * Screen.height + (ny + 1) * 0.5f * h, l.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Texture : Object { }
	public class RenderTexture : Texture { }

	public class Shader : Object
	{
		internal Shader() { }
		public bool isSupported => true;
		public static Shader Find(string name) => new Shader { name = name };
	}

	/// <summary>Keeps the values set on it by property name; "_Color" is white until set.</summary>
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader { get; set; }

		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; floats = new(source.floats); colors = new(source.colors); textures = new(source.textures); }
		internal override void PostClone() { floats = new(floats); colors = new(colors); textures = new(textures); }

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => textures.TryGetValue("_MainTex", out var t) ? t : null; set => textures["_MainTex"] = value; }
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : new Color(0, 0, 0, 0);
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public void RecalculateBounds() { }
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh ??= new Mesh { name = "Mesh" }; set => sharedMesh = value; }
	}

	/// <summary>
	/// Holds materials. Reading material/materials first makes per-renderer copies (named "... (Instance)"),
	/// like Unity; with no material a default one is made.
	/// </summary>
	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		bool instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { m_Materials = new[] { value }; instanced = false; } }
		public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = value ?? new Material[0]; instanced = false; } }
		public Material material { get { Instance(); return m_Materials[0]; } set { m_Materials = new[] { value }; instanced = true; } }
		public Material[] materials { get { Instance(); return (Material[])m_Materials.Clone(); } set { m_Materials = value ?? new Material[0]; instanced = true; } }
		void Instance()
		{
			if (instanced && m_Materials.Length > 0) return;
			if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material" } };
			m_Materials = m_Materials.Select(m => m ? new Material(m) { name = m.name + " (Instance)" } : m).ToArray();
			instanced = true;
		}
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public Vector3[] positions = new Vector3[2];
		public int positionCount { get => positions.Length; set => System.Array.Resize(ref positions, value); }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }
	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
		public Mesh mesh;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) => ForAll(withChildren, p => p.isPlaying = true);
		public void Stop(bool withChildren = true) => ForAll(withChildren, p => p.isPlaying = false);
		public void Clear(bool withChildren = true) { }
		void ForAll(bool withChildren, System.Action<ParticleSystem> act)
		{
			foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) act(p);
		}
	}

	/// <summary>The legacy particle emitter.</summary>
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	/// <summary>Play records the state asked for in <see cref="stateName"/> (no animation is evaluated).</summary>
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		/// <summary>Stand-in only: the state last passed to Play.</summary>
		public string stateName { get; private set; }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => this.stateName = stateName;
	}

	public class AudioClip : Object
	{
		/// <summary>Placeholder clips last one second.</summary>
		public float length => 0.1f;
	}

	/// <summary>
	/// Play/PlayOneShot on an active, enabled, unmuted source with volume above 0 record the clip's name for
	/// EngineHost.TakeSounds. A non-looping Play counts as playing for the clip's length in unscaled time.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		bool playing;
		float startedAt;
		public bool isPlaying => playing && clip && (loop || Time.realtimeSinceStartup < startedAt + clip.length);
		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			Record(clip, volume);
		}
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Record(clip, volume * volumeScale);
		void Record(AudioClip c, float vol)
		{
			if (c && !mute && vol > 0 && isActiveAndEnabled) EngineHost.RecordSound(c.name);
		}
	}
}
