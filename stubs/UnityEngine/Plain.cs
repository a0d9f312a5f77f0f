// Stands in for Unity components that draw, play or simulate: they keep their values only (camera, renderers, audio,
// animation, particles, colliders, a simple rigidbody, physics queries that hit nothing, legacy local-only networking).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera tagged MainCamera; when the scene has none, a placeholder "Main Camera" (missing art).</summary>
		public static Camera main
		{
			// Unity gives null when no enabled camera is tagged MainCamera; here a placeholder is
			// kept under a fixed key in Engine.placeholders and is made again only after it is
			// destroyed.
			get
			{
				foreach (GameObject g in Engine.scene)
					if (!g.destroyed && g.activeInHierarchy && g.tag == "MainCamera") {
						Camera c = g.FindOwn<Camera>();
						if (c != null && c.enabled) return c;
					}
				GameObject ph;
				if (!Engine.placeholders.TryGetValue("\0MainCamera", out ph) || ph.destroyed) {
					ph = GameObject.MakePlaceholder("Main Camera", true);
					ph.tag = "MainCamera";
					ph.AddComponent<Camera>();
					Engine.placeholders["\0MainCamera"] = ph;
				}
				return ph.GetComponent<Camera>();
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		float HalfHeight(float distance) { return orthographic ? orthographicSize : Math.Abs(distance) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect r = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float hh = HalfHeight(local.z), px = hh > 0f ? (r.height * 0.5f) / hh : 0f;
			return new Vector3(r.center.x + local.x * px, r.center.y + local.y * px, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 WorldToViewportPoint(Vector3 w) { return ScreenToViewportPoint(WorldToScreenPoint(w)); }
	}

	public partial class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material
		{
			get { if (mat == null) mat = new Material(Shader.Find("Diffuse")); return mat; }
			set { mat = value; }
		}
		/// <summary>
		/// Cameras are not consulted: an enabled renderer on an active object counts as visible,
		/// unlike Unity, which needs some camera to render it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public partial class MeshRenderer : Renderer { }
	public partial class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// The getter returns the shared mesh itself, unlike Unity, which gives this filter its own
		/// copy on first access.
		/// </summary>
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public partial class AudioSource : Behaviour
	{
		bool playing;
		float startTime;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		/// <summary>
		/// Setting time is ignored, unlike Unity, which seeks to that point; reading gives the
		/// seconds since the last Play.
		/// </summary>
		public float time { get { return playing ? Time.time - startTime : 0f; } set { } }
		public bool isPlaying
		{
			get { return playing && (loop || Time.time - startTime < (clip != null ? clip.length : 0f) / Math.Max(Math.Abs(pitch), 0.01f)); }
		}
		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Pause acts as Stop here: time drops to 0 and the next Play starts over, while Unity
		/// keeps the playback position.
		/// </summary>
		public void Pause() { playing = false; }
		/// <summary>
		/// Nothing is played, unlike Unity, which spawns a temporary object with an AudioSource for
		/// the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public partial class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}

	public partial class AnimationState
	{
		public float speed { get; set; }
		public float time { get; set; }
		public AnimationState() { speed = 1f; }
	}

	/// <summary>Legacy animation: keeps its states' speed and time; nothing is played.</summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name makes a new state with speed 1, where Unity returns null.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		/// <summary>
		/// Any name succeeds, where Unity returns false for a clip the component lacks.
		/// </summary>
		public bool Play(string animation) { this[animation].time = 0f; return true; }
		public void Stop() { }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
		internal override void AfterClone() { states = new Dictionary<string, AnimationState>(); }
	}

	public partial class Animator : Behaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		internal override void AfterClone() { values = new Dictionary<string, object>(values); }
	}

	public partial class ParticleSystem : Component
	{
		/// <summary>
		/// These do nothing, unlike Unity, which starts, stops or clears the particles.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	/// <summary>Legacy particle emitter: nothing is emitted.</summary>
	public partial class ParticleEmitter : Component
	{
		public void Emit() { }
		public void Emit(int count) { }
	}

	public enum PhysicMaterialCombine { Average = 0 }
	public partial class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public float dynamicFriction { get; set; }
		public float staticFriction { get; set; }
		public float dynamicFriction2 { get; set; }
		public float staticFriction2 { get; set; }
		public float bounciness { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
		public PhysicMaterialCombine bounceCombine { get; set; }
	}

	public partial class Collider : Component
	{
		public bool enabled = true;
		PhysicMaterial mat;
		public PhysicMaterial material { get { if (mat == null) mat = new PhysicMaterial(); return mat; } set { mat = value; } }
	}
	public partial class BoxCollider : Collider { }
	public partial class SphereCollider : Collider { }
	public partial class CapsuleCollider : Collider { }
	public partial class MeshCollider : Collider { }

	public enum ForceMode { Force = 0, Acceleration = 5 }
	[Flags] public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }
	public enum RigidbodyInterpolation { Interpolate = 1 }

	/// <summary>Integrates forces and velocity each fixed step (no gravity, since there is no ground; no collisions).</summary>
	public partial class Rigidbody : Component
	{
		Vector3 force, torque;
		bool sleeping;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool isKinematic, freezeRotation;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) force += f;
			else if (mode == ForceMode.Acceleration) force += f * m;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping) { force = torque = Vector3.zero; return; }
			float m = mass > 0f ? mass : 1f;
			velocity += force / m * dt;
			angularVelocity += torque / m * dt;
			force = torque = Vector3.zero;
			velocity *= 1f / (1f + drag * dt);
			angularVelocity *= 1f / (1f + angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			angularVelocity = Vector3.ClampMagnitude(angularVelocity, maxAngularVelocity);
			transform.position += velocity * dt;
			if (!freezeRotation && (constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public partial struct Ray
	{
	}

	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}

	public partial class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	/// <summary>Physics queries: there is no collision world, so nothing is hit.</summary>
	public static partial class Physics
	{
		public static Vector3 gravity { get; set; }
		static Physics() { gravity = new Vector3(0f, -9.81f, 0f); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
	}

	/// <summary>Layers by name: Unity's built-in ones, and any other name gets the next free user layer (8..31).</summary>
	public partial struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		int mask;
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			// Unity returns -1 for a name not set up in the project; here an unknown non-empty
			// name is appended, so -1 comes only for null or once 32 names exist. An empty string
			// matches the blank entry at index 3.
			if (i < 0 && !string.IsNullOrEmpty(layerName) && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
	}

	public partial class GUIElement : Behaviour
	{
	}
	public partial class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
	}
	public partial class GUITexture : GUIElement
	{
		public Texture texture;
	}

	// ---- legacy networking: local only ----
	public enum RPCMode { Server = 0, Others = 1, All = 2, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1 }
	public enum NetworkConnectionError { NoError = 0 }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed partial class RPC : Attribute { }

	public partial struct NetworkViewID
	{
		int id;
		internal NetworkViewID(int id) { this.id = id; }
		public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "AllocatedID: " + id; }
	}

	public partial struct NetworkMessageInfo
	{
	}

	/// <summary>Legacy Network with no peers: InitializeServer/Disconnect only change the local state.</summary>
	public static partial class Network
	{
		static int lastViewId;
		public static NetworkPeerType peerType { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static NetworkViewID AllocateViewID() { return new NetworkViewID(++lastViewId); }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { peerType = NetworkPeerType.Server; return NetworkConnectionError.NoError; }
		public static void Disconnect() { peerType = NetworkPeerType.Disconnected; }
		internal static void ResetState() { peerType = NetworkPeerType.Disconnected; lastViewId = 0; }
	}

	/// <summary>
	/// RPCs stay in this process: a call to All (or to the Server while this is the server) runs the method here, and a
	/// call to Others or All runs it on every other view of the same view id (the other side's copy of this view).
	/// </summary>
	public partial class NetworkView : Behaviour
	{
		public NetworkViewID viewID { get; set; }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer)) CallHere(name, args);
			if (mode != RPCMode.Server)
				foreach (NetworkView other in Object.FindObjectsOfType<NetworkView>())
					if (other != this && other.viewID.Equals(viewID)) other.CallHere(name, args);
		}

		void CallHere(string name, object[] args)
		{
			args = args ?? new object[0];
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						// Methods match by name and parameter count only; the RPC attribute is not
						// checked, though Unity calls only methods marked with it.
						if (m.Name != name) continue;
						ParameterInfo[] ps = m.GetParameters();
						object[] call = args;
						if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo)) {
							call = new object[ps.Length];
							args.CopyTo(call, 0);
							// The appended info is a default value, without the sender and
							// timestamp Unity fills in.
							call[args.Length] = new NetworkMessageInfo();
						} else if (ps.Length != args.Length) continue;
						try { m.Invoke(mb, call); } catch (Exception e) { Engine.Report(e); }
					}
		}
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
