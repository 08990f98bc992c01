// Stand-in for the Unity engine's cameras, renderers, materials, textures, meshes, text, GUI elements, audio,
// particle emitters, colliders and Physics raycasts. Nothing is drawn or heard: each holds what the code sets and reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main => EngineHost.objects
			.Where(g => !g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.Find(typeof(Camera)) as Camera).FirstOrDefault(c => c != null && c.enabled);

		// Orthographic projection: the view is 2*orthographicSize high and aspect times that wide.
		Vector3 Axis(Vector3 a) => transform.rotation * a;
		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position
			+ Axis(Vector3.right) * ((v.x - 0.5f) * 2f * orthographicSize * aspect)
			+ Axis(Vector3.up) * ((v.y - 0.5f) * 2f * orthographicSize) + Axis(Vector3.forward) * v.z;
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3(Vector3.Dot(d, Axis(Vector3.right)) / (2f * orthographicSize * aspect) + 0.5f,
				Vector3.Dot(d, Axis(Vector3.up)) / (2f * orthographicSize) + 0.5f, Vector3.Dot(d, Axis(Vector3.forward)));
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		/// <summary>
		/// The ray starts on the camera's own plane (depth 0), not on the near clip plane as in
		/// Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), Axis(Vector3.forward));
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader here, cached by name, unlike Unity, which returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1f, 1f);
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;
		public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
		// The first read makes this renderer its own copy of the shared material, as Unity does.
		public Material material
		{
			get
			{
				if (!instanced) shared = shared == null ? new Material((Shader)null) : new Material(shared) { name = shared.name + " (Instance)" };
				instanced = true;
				return shared;
			}
			set => sharedMaterial = value;
		}
		/// <summary>
		/// Only the object's position is tested against each camera's view, not its bounds as in
		/// Unity.
		/// </summary>
		public bool isVisible => enabled && go.activeInHierarchy && EngineHost.objects.Any(g => !g.destroyed && g.activeInHierarchy
			&& g.Find(typeof(Camera)) is Camera c && c.enabled && InView(c.WorldToViewportPoint(transform.position)));
		static bool InView(Vector3 v) => v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
		internal override void OnCloned() => instanced = false;
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// Both do nothing here, unlike Unity, which computes the mesh's normals and bounds.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Reading mesh gives the shared mesh itself, unlike Unity, which first gives this filter
		/// its own copy.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// A GUIText keeps this zero-sized rect, so its HitTest is always false here.
		/// </summary>
		internal virtual Rect ScreenRect => new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0f, 0f);
		public bool HitTest(Vector3 screenPosition) => go.activeInHierarchy && enabled && ScreenRect.Contains(screenPosition);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		// Positioned in viewport units, sized by its scale (fractions of the screen) plus the pixel inset.
		internal override Rect ScreenRect
		{
			get
			{
				Vector3 p = transform.position, s = transform.localScale;
				float w = s.x * Screen.width, h = s.y * Screen.height;
				return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y,
					w + pixelInset.width, h + pixelInset.height);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where a clip that does not loop stops by
		/// itself at its end.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		internal override void OnCloned() => isPlaying = false;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int particleCount { get; private set; }
		public void Emit() => particleCount++;
		public void ClearParticles() => particleCount = 0;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		// Rays are tested in the collider's local space; an affine map keeps the ray parameter, so it is the world distance.
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!enabled || !go.activeInHierarchy) return false;
			var o = transform.InverseTransformPoint(ray.origin);
			float d = LocalHit(o, transform.InverseTransformPoint(ray.origin + ray.direction) - o);
			if (!(d <= maxDistance)) return false;
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this };
			return true;
		}
		internal abstract float LocalHit(Vector3 o, Vector3 d);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		static float Coordinate(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		// A ray starting inside the box does not hit it, as in Unity.
		internal override float LocalHit(Vector3 o, Vector3 d)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float min = Coordinate(center, i) - Coordinate(size, i) / 2, max = Coordinate(center, i) + Coordinate(size, i) / 2, oi = Coordinate(o, i), di = Coordinate(d, i);
				if (Math.Abs(di) < 1e-9f) { if (oi < min || oi > max) return float.PositiveInfinity; continue; }
				float t1 = (min - oi) / di, t2 = (max - oi) / di;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near > far || near < 0 ? float.PositiveInfinity : near;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override void OnAdded() => sharedMesh = (go.Find(typeof(MeshFilter)) as MeshFilter)?.sharedMesh;
		internal override float LocalHit(Vector3 o, Vector3 d)
		{
			float best = float.PositiveInfinity;
			if (sharedMesh == null) return best;
			var v = sharedMesh.vertices;
			var tri = sharedMesh.triangles;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a, p = Vector3.Cross(d, e2);
				float det = Vector3.Dot(e1, p);
				// Triangles are hit from both sides here, whereas Unity's physics queries ignore
				// back faces by default.
				if (Math.Abs(det) < 1e-12f) continue;
				Vector3 s = o - a, q = Vector3.Cross(s, e1);
				float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(d, q) / det, t = Vector3.Dot(e2, q) / det;
				if (u >= 0 && w >= 0 && u + w <= 1 && t >= 0 && t < best) best = t;
			}
			return best;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
		// The nearest hit among the enabled colliders of active objects.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			bool any = false;
			foreach (var g in EngineHost.objects.ToArray())
				foreach (var c in g.comps.OfType<Collider>())
					if (!g.destroyed && c.Raycast(ray, out var h, distance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
			return any;
		}
	}
}
