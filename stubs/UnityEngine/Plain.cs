// Stands in for Unity components that draw, play or simulate: they keep their values only (camera, renderers, audio,
// animation, particles, lights, colliders, a simple rigidbody, physics queries that hit nothing, legacy local-only networking).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public int eventMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera tagged MainCamera; when the scene has none, a placeholder "Main Camera" (missing art).</summary>
		public static Camera main
		{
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
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }
		public void Render() { }

		float HalfHeight(float distance) { return orthographic ? orthographicSize : Math.Abs(distance) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float hh = HalfHeight(p.z), unit = r.height > 0f ? hh / (r.height * 0.5f) : 0f;
			Vector3 local = new Vector3((p.x - r.center.x) * unit, (p.y - r.center.y) * unit, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect r = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float hh = HalfHeight(local.z), px = hh > 0f ? (r.height * 0.5f) / hh : 0f;
			return new Vector3(r.center.x + local.x * px, r.center.y + local.y * px, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(ViewportToScreenPoint(v)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { return ScreenToViewportPoint(WorldToScreenPoint(w)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : (o - transform.position).normalized);
		}
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
	}

	public partial class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		public Material sharedMaterial { get { return mat; } set { mat = value; } }
		public Material material
		{
			get { if (mat == null) mat = new Material(Shader.Find("Diffuse")); return mat; }
			set { mat = value; }
		}
		public Material[] materials { get { return new[] { material }; } set { mat = value != null && value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get { return mat != null ? new[] { mat } : new Material[0]; } set { materials = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public int sortingOrder { get; set; }
	}
	public partial class MeshRenderer : Renderer { }
	public partial class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public partial class AudioSource : Behaviour
	{
		bool playing;
		float startTime;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public float time { get { return playing ? Time.time - startTime : 0f; } set { } }
		public bool isPlaying
		{
			get { return playing && (loop || Time.time - startTime < (clip != null ? clip.length : 0f) / Math.Max(Math.Abs(pitch), 0.01f)); }
		}
		public void Play() { playing = true; startTime = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; }
		public static bool pause { get; set; }
		static AudioListener() { volume = 1f; }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	public partial class AnimationState
	{
		internal float startTime = -1f;
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public float speed { get; set; }
		public float time { get; set; }
		public float weight { get; set; }
		public bool enabled { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal bool Playing
		{
			get { return startTime >= 0f && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || (Time.time - startTime) * Math.Abs(speed) < length); }
		}
		public AnimationState() { speed = 1f; weight = 1f; }
	}

	/// <summary>Legacy animation: keeps its states; a blank clip has length 0, so it is done as soon as it is played.</summary>
	public partial class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool animatePhysics;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode };
				return s;
			}
		}
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.Playing) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.Playing; }
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { Stop(); AnimationState s = this[animation]; s.startTime = Time.time; s.time = 0f; s.enabled = true; return true; }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation); }
		public void Blend(string animation) { }
		public void Blend(string animation, float targetWeight) { }
		public void Stop() { foreach (AnimationState s in states.Values) { s.startTime = -1f; s.enabled = false; } }
		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.startTime = -1f; s.enabled = false; } }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
		public void Rewind(string name) { this[name].time = 0f; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
		internal override void AfterClone() { states = new Dictionary<string, AnimationState>(); }
	}

	public partial class Animator : Behaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public float speed = 1f;
		public bool applyRootMotion;
		public string currentState { get; private set; }
		public void SetTrigger(string name) { values[name] = true; }
		public void ResetTrigger(string name) { values[name] = false; }
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) { object v; return values.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		internal override void AfterClone() { values = new Dictionary<string, object>(values); }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(string stateName, int layer) { currentState = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
	}

	public partial class ParticleSystem : Component
	{
		bool playing, paused;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float duration = 5f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, gravityModifier;
		public float emissionRate = 10f, playbackSpeed = 1f, time;
		public int maxParticles = 1000;
		public Color startColor = Color.white;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return playing; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing && !paused; } }
		public void Play() { playing = true; paused = false; }
		public void Play(bool withChildren) { Play(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(); }
		public void Stop() { playing = paused = false; }
		public void Stop(bool withChildren) { Stop(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(); }
		public void Pause() { paused = true; playing = false; }
		public void Pause(bool withChildren) { Pause(); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { time += t; }
	}

	/// <summary>Legacy particle emitter: keeps its settings and counts what it was asked to emit.</summary>
	public partial class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true, useWorldSpace;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f, emitterVelocityScale = 0.05f;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public int emittedCount { get; private set; }
		public int particleCount { get { return 0; } }
		public void Emit() { emittedCount += (int)minEmission; }
		public void Emit(int count) { emittedCount += count; }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { emittedCount++; }
		public void ClearParticles() { }
	}

	public enum LightType { Spot, Directional, Point }
	public partial class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public LightType type = LightType.Point;
	}

	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }
	public partial class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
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
		public bool enabled = true, isTrigger;
		PhysicMaterial mat;
		public PhysicMaterial material { get { if (mat == null) mat = new PhysicMaterial(); return mat; } set { mat = value; } }
		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }
		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
	}
	public partial class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public partial class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public partial class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1; }
	public partial class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	/// <summary>Integrates forces and velocity each fixed step (no gravity, since there is no ground; no collisions).</summary>
	public partial class Rigidbody : Component
	{
		Vector3 force, torque;
		bool sleeping;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) force += f;
			else if (mode == ForceMode.Acceleration) force += f * m;
			else if (mode == ForceMode.Impulse) velocity += f / m;
			else velocity += f;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) torque += t;
			else if (mode == ForceMode.Acceleration) torque += t * m;
			else if (mode == ForceMode.Impulse) angularVelocity += t / m;
			else angularVelocity += t;
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { AddTorque(transform.TransformDirection(t), mode); }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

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
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get { return o; } set { o = value; } }
		public Vector3 direction { get { return d; } set { d = value.normalized; } }
		public Vector3 GetPoint(float distance) { return o + d * distance; }
	}

	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public partial struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public partial class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	/// <summary>Physics queries: there is no collision world, so nothing is hit.</summary>
	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static Vector3 gravity { get; set; }
		static Physics() { gravity = new Vector3(0f, -9.81f, 0f); }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray) { return false; }
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int a, int b) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
	}

	/// <summary>Layers by name: Unity's built-in ones, and any other name gets the next free user layer (8..31).</summary>
	public partial struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i < 0 && !string.IsNullOrEmpty(layerName) && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public partial class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return false; }
		public Rect GetScreenRect() { return new Rect(); }
	}
	public partial class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Material material;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
		public Color color = Color.white;
		public float lineSpacing = 1f;
		public bool richText = true;
	}
	public partial class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
	}

	// ---- legacy networking: local only ----
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -2, ConnectionFailed = 15 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed partial class RPC : Attribute { }

	public partial struct NetworkPlayer
	{
		int index;
		public NetworkPlayer(int index) { this.index = index; }
		public string ipAddress { get { return IPAddress.Loopback.ToString(); } }
		public int port { get { return 0; } }
		public string guid { get { return index.ToString(); } }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public partial struct NetworkViewID
	{
		int id;
		internal NetworkViewID(int id) { this.id = id; }
		public static NetworkViewID unassigned { get { return new NetworkViewID(0); } }
		public bool isMine { get { return true; } }
		public NetworkPlayer owner { get { return Network.player; } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "AllocatedID: " + id; }
	}

	public partial struct NetworkMessageInfo
	{
		public NetworkPlayer sender { get; set; }
		public double timestamp { get; set; }
		public NetworkView networkView { get; set; }
	}

	/// <summary>Legacy Network with no peers: InitializeServer/Connect only change the local state.</summary>
	public static partial class Network
	{
		static int lastViewId;
		public static NetworkPeerType peerType { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(0); } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static NetworkViewID AllocateViewID() { return new NetworkViewID(++lastViewId); }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { peerType = NetworkPeerType.Server; return NetworkConnectionError.NoError; }
		public static NetworkConnectionError Connect(string ip, int port) { peerType = NetworkPeerType.Client; return NetworkConnectionError.NoError; }
		public static void Disconnect() { peerType = NetworkPeerType.Disconnected; }
		public static void Disconnect(int timeout) { Disconnect(); }
		internal static void ResetState() { peerType = NetworkPeerType.Disconnected; lastViewId = 0; }
	}

	/// <summary>
	/// RPCs stay in this process: a call to All (or to the Server while this is the server) runs the method here, and a
	/// call to Others or All runs it on every other view of the same view id (the other side's copy of this view).
	/// </summary>
	public partial class NetworkView : Behaviour
	{
		public NetworkViewID viewID { get; set; }
		public Component observed { get; set; }
		public NetworkStateSynchronization stateSynchronization { get; set; }
		public bool isMine { get { return true; } }
		public NetworkPlayer owner { get { return Network.player; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer)) CallHere(name, args);
			if (mode != RPCMode.Server)
				foreach (NetworkView other in Object.FindObjectsOfType<NetworkView>())
					if (other != this && other.viewID == viewID) other.CallHere(name, args);
		}
		public void RPC(string name, NetworkPlayer target, params object[] args) { if (target == Network.player) CallHere(name, args); }

		void CallHere(string name, object[] args)
		{
			args = args ?? new object[0];
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (m.Name != name) continue;
						ParameterInfo[] ps = m.GetParameters();
						object[] call = args;
						if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo)) {
							call = new object[ps.Length];
							args.CopyTo(call, 0);
							call[args.Length] = new NetworkMessageInfo { sender = Network.player, timestamp = Time.time, networkView = this };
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
	[AttributeUsage(AttributeTargets.Class)]
	public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method)]
	public sealed partial class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed partial class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
