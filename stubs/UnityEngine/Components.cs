// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems) and its WWW. Plain: no rendering, no rigid-body simulation, no sound
// output. Colliders are axis-aligned boxes for triggers and raycasts; WWW makes a real HTTP request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;

		internal virtual Vector3 extent { get { return Vector3.one; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				Rigidbody body = null;
				for (Transform t = transform; t != null && body == null; t = t.parent) body = t.gameObject.GetComponent<Rigidbody>();
				return body;
			}
		}

		/// <summary>The world box: the local box moved and scaled, not turned.</summary>
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, extent);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = c - half;
			max = c + half;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		internal bool Overlaps(Collider other)
		{
			Box(out Vector3 min, out Vector3 max);
			other.Box(out Vector3 otherMin, out Vector3 otherMax);
			for (int i = 0; i < 3; i++)
				if (Axis(min, i) >= Axis(otherMax, i) || Axis(otherMin, i) >= Axis(max, i)) return false;
			return true;
		}

		/// <summary>The distance along the ray to the box; a box that holds the origin is not hit.</summary>
		internal bool Hit(Ray ray, out float distance)
		{
			Box(out Vector3 min, out Vector3 max);
			float near = 0, far = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(min, i), hi = Axis(max, i);
				inside &= o > lo && o < hi;
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo || o > hi) near = float.PositiveInfinity;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return !inside && near <= far;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 extent { get { return size; } }
	}

	public class CapsuleCollider : Collider { }

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	/// <summary>Keeps velocity, drag and constraints; nothing moves bodies.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public RigidbodyConstraints constraints;

		/// <summary>Mass 1, over one fixed step of 0.02 s.</summary>
		public void AddForce(Vector3 force) { velocity += force * 0.02f; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity);
		}

		/// <summary>The nearest collider box on the ray within maxDistance; layer 2 (Ignore Raycast) is skipped.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Engine.SceneObjects().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled && c.gameObject.layer != 2).ToList())
				if (c.Hit(ray, out float d) && d <= maxDistance && d < hit.distance)
					hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			return hit.collider != null;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	/// <summary>An orthographic camera looking along its forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		Matrix4x4? projection;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (projection.HasValue) return projection.Value;
				Matrix4x4 m = Matrix4x4.Scale(new Vector3(1 / (orthographicSize * aspect), 1 / orthographicSize, -2f / 999.7f));
				m[2, 3] = -1000.3f / 999.7f;
				return m;
			}
			set { projection = value; }
		}

		public void ResetProjectionMatrix() { projection = null; }
		public void ResetWorldToCameraMatrix() { }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + transform.right * ((p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect)
				+ transform.up * ((p.y / Screen.height - 0.5f) * 2 * orthographicSize) + transform.forward * p.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((d.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (d.y / (2 * orthographicSize) + 0.5f) * Screen.height, d.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	/// <summary>Keeps its backface state.</summary>
	public static class GL
	{
		public static bool invertCulling;

		public static void SetRevertBackfacing(bool revertBackFaces) { invertCulling = revertBackFaces; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
	}

	public class AudioClip : Object { }

	/// <summary>Keeps clip, pitch, mute and whether it plays; no sound.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public float widthMultiplier = 1;
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>A real HTTP request, a form POST when there is a form, done when it is made. The
	/// URL's host is replaced by the setting GAME_BACKEND_URL when it is set.</summary>
	public class WWW : IDisposable
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage response = form == null ? client.GetAsync(Address(url)).Result
						: client.PostAsync(Address(url), new FormUrlEncodedContent(form.fields)).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				text = "";
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>Holds nothing: the request is done and released when it is made.</summary>
		public void Dispose() { }

		static string Address(string url)
		{
			string rest = url.Contains("://") ? url.Substring(url.IndexOf("://") + 3) : url;
			string backend = Environment.GetEnvironmentVariable("GAME_BACKEND_URL");
			if (string.IsNullOrEmpty(backend)) return "http://" + rest;
			return backend.TrimEnd('/') + (rest.Contains("/") ? rest.Substring(rest.IndexOf('/')) : "/");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Always there; whether the pointer is over the UI is what the host sets.</summary>
	public class EventSystem
	{
		public static readonly EventSystem current = new EventSystem();
		public bool pointerOverGameObject;

		public bool IsPointerOverGameObject() { return pointerOverGameObject; }
	}
}
