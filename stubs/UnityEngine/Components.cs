// Stand-in for the Unity engine (UnityEngine): Camera and the rendering, audio, animation, particle and collider components and assets, as plain data holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Depth = 3 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => Screen.width * rect.width / (Screen.height * rect.height);

		/// <summary>The first enabled, active camera tagged "MainCamera".</summary>
		public static Camera main => Engine.cameras.FirstOrDefault(c => c && c.isActiveAndEnabled && c.gameObject.tag == "MainCamera");

		/// <summary>Projects through the camera's pose and field of view (or orthographic size) onto its screen rect; z = depth in front.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360) * l.z;
			float nx = l.x / (halfH * aspect), ny = l.y / halfH;
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			return new Vector3(rect.x * Screen.width + (nx + 1) * 0.5f * w, rect.y * Screen.height + (ny + 1) * 0.5f * h, l.z);
		}
	}

	public class Light : Behaviour { }

	public class Texture : Object { }
	public class RenderTexture : Texture { }

	public class Shader : Object
	{
		internal Shader() { }
		public bool isSupported => true;
	}

	/// <summary>Keeps its colour (white until set) and the float properties set on it by name.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		internal Material() { }
		/// <summary>Nothing reads a material's shader back, so none is kept.</summary>
		public Material(Shader shader) { }
		internal Material(Material source) { name = source.name; color = source.color; floats = new(source.floats); }

		public Color color { get; set; } = Color.white;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector3[] normals { get; set; }
		public Vector2[] uv { get; set; }
		public Color[] colors { get; set; }
		public int[] triangles { get; set; }
		public void RecalculateBounds() { }
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	/// <summary>
	/// Holds a material. Reading material first makes a per-renderer copy (named "... (Instance)"),
	/// like Unity; with no material a default one is made.
	/// </summary>
	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		bool instanced;
		public Material sharedMaterial { get => m_Material; set { m_Material = value; instanced = false; } }
		public Material material
		{
			get
			{
				if (!instanced) m_Material = m_Material ? new Material(m_Material) { name = m_Material.name + " (Instance)" } : new Material { name = "Default-Material" };
				instanced = true;
				return m_Material;
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Color startColor = Color.white, endColor = Color.white;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public enum ParticleSystemRenderMode { Mesh = 4 }
	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
		public Mesh mesh;
	}

	/// <summary>No particles are simulated: Play and Clear have nothing to change.</summary>
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public void Play() { }
		public void Clear() { }
	}

	/// <summary>The legacy particle emitter.</summary>
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit;
	}

	/// <summary>Marks a tappable UI node; its size follows the widget (UIWidget.ResizeCollider).</summary>
	public class BoxCollider : Component
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	/// <summary>No animation is evaluated: Play has nothing to change.</summary>
	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}

	public class AudioClip : Object
	{
		/// <summary>Placeholder clips last a tenth of a second.</summary>
		public float length => 0.1f;
	}

	/// <summary>
	/// Play on an active, enabled source with volume above 0 records the clip's name for
	/// EngineHost.TakeSounds. A non-looping Play counts as playing for the clip's length in unscaled time.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		bool playing;
		float startedAt;
		public bool isPlaying => playing && clip && (loop || Time.realtimeSinceStartup < startedAt + clip.length);
		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			if (clip && volume > 0 && isActiveAndEnabled) EngineHost.RecordSound(clip.name);
		}
		public void Stop() => playing = false;
	}
}
