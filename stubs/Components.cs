// Stand-in for Unity's built-in components (UnityEngine 4.x): transform, camera, renderers, GUI elements,
// audio, animation, colliders and physics queries. Unity is not on these machines; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// A new parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				// Only world position and rotation are kept here; localScale stays as it was, so
				// lossyScale changes under the new parent, whereas Unity also adjusts the local
				// scale to keep the world scale.
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;

		// The first enabled camera tagged MainCamera.
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras
		{
			get { return GameObject.ActiveComponents().OfType<Camera>().Where(c => c.enabled).ToArray(); }
		}
	}

	public static class RenderSettings
	{
		public static float fogEndDistance = 300f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] Material instance;

		// Each renderer gets its own material, as Unity's renderer.material does.
		public Material material { get { return instance ?? (instance = new Material()); } }

		// A unit cube in the object's space.
		public Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Font : Object { }

	public class GUIElement : Behaviour
	{
		// Whether the screen point lies in the element's rectangle on screen.
		public bool HitTest(Vector3 screenPosition) { return ScreenRect().Contains(screenPosition); }
		internal virtual Rect ScreenRect() { return new Rect(); }
		internal Vector3 ScreenPoint() { return new Vector3(transform.position.x * Screen.width, transform.position.y * Screen.height, 0f); }
	}

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;

		// The transform's position is the centre in viewport units, its scale the size; pixelInset adjusts both in pixels.
		internal override Rect ScreenRect()
		{
			Vector3 s = transform.lossyScale, p = ScreenPoint();
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x - w / 2 + pixelInset.x, p.y - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize = 16;

		// Anchored at its upper left corner, sized by its text.
		internal override Rect ScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			// Each character counts as half the font size wide, so "Loading..." at size 16 is 10 ×
			// 8 = 80 by 16 pixels; Unity measures the actual glyphs.
			float w = lines.Max(l => l.Length) * fontSize * 0.5f, h = lines.Length * fontSize;
			Vector3 p = ScreenPoint();
			return new Rect(p.x, p.y - h, w, h);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true once Play is called, as no clip runs or ends here; in Unity it
		/// turns false when the clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AudioListener : Behaviour { }

	public class Animation : Behaviour
	{
		[NonSerialized] string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { playing = ""; return true; }
		/// <summary>
		/// Always returns true and keeps the name until Stop, even for a clip that does not exist;
		/// Unity returns false when the clip cannot be played, and a clip that is not looping stops
		/// when it ends.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Renderer.Abs(Vector3.Scale(size, transform.lossyScale))); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		[NonSerialized] HashSet<Collider> inside = new HashSet<Collider>();

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), new Vector3(radius * 2f, height, radius * 2f)); } }

		// Moves without colliding, and sends OnTriggerEnter to both sides when it enters a trigger.
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			foreach (Collider trigger in Physics.Colliders().Where(c => c.isTrigger && c.gameObject != gameObject))
			{
				// Leaving a trigger only drops it from the set, so entering again sends
				// OnTriggerEnter again; no OnTriggerExit is sent, unlike Unity.
				if (!trigger.bounds.Intersects(bounds)) inside.Remove(trigger);
				else if (inside.Add(trigger))
				{
					trigger.gameObject.SendMessage("OnTriggerEnter", this, SendMessageOptions.DontRequireReceiver);
					gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public static class Physics
	{
		internal static List<Collider> Colliders()
		{
			return GameObject.ActiveComponents().OfType<Collider>().Where(c => c.enabled).ToList();
		}

		// The nearest collider box the ray enters within the distance; a box the ray starts in is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < lo || o > hi) far = -1f;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = i; }
					far = Math.Min(far, t2);
				}
				if (axis < 0 || near > far || near < 0f || near > distance || near >= hitInfo.distance) continue;
				var normal = new Vector3();
				normal[axis] = ray.direction[axis] > 0 ? -1f : 1f;
				hitInfo = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near, normal = normal };
			}
			return hitInfo.collider != null;
		}
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near and far planes, each facing into the view.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, u = t.rotation * Vector3.up, r = t.rotation * Vector3.right;
			float tanV = (float)Math.Tan(camera.fieldOfView * Math.PI / 360.0), tanH = tanV * Screen.width / Screen.height;
			return new[] {
				new Plane(Vector3.Cross(u, f - r * tanH), p),
				new Plane(Vector3.Cross(f + r * tanH, u), p),
				new Plane(Vector3.Cross(f - u * tanV, r), p),
				new Plane(Vector3.Cross(r, f + u * tanV), p),
				new Plane(f, p + f * camera.nearClipPlane),
				new Plane(-f, p + f * camera.farClipPlane)
			};
		}

		// True unless the box lies wholly behind one of the planes.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				Vector3 far = bounds.center;
				for (int i = 0; i < 3; i++) far[i] += plane.normal[i] >= 0 ? bounds.extents[i] : -bounds.extents[i];
				if (plane.GetDistanceToPoint(far) < 0) return false;
			}
			return true;
		}
	}
}
