// Stands in for Unity's asset side: Resources, TextAsset, WWW, AssetBundle, Caching, textures, materials, shaders, meshes, fonts and clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Resources.Load from the folder in Resources.rootPath (the player's "Resources" folder beside the program
	/// unless the host sets another). A missing asset is a blank placeholder of the asked type (a prefab is a
	/// placeholder GameObject), the same one on each load. A prefab whose art is missing may be described by a
	/// NAME.prefab text file: one behaviour a line, "Type" on the prefab itself or "child/path:Type" on a part;
	/// "-child/path" holds that part inactive, "field[N]" gives an inspector array of the behaviours N entries.</summary>
	public static partial class Resources
	{
		public static string rootPath { get; set; } = Directory.Exists(Path.Combine(AppContext.BaseDirectory, "Resources")) ? Path.Combine(AppContext.BaseDirectory, "Resources") : null;
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExt = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };
		static readonly string[] imageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		static readonly string[] audioExt = { ".wav", ".ogg", ".mp3" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + "|" + path;
			Object o;
			if (cache.TryGetValue(key, out o) && !o.destroyed) return o;
			o = LoadFile(path, type) ?? Placeholder(path, type);
			cache[key] = o;
			return o;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> found = new List<Object>();
			string dir = rootPath == null ? null : Path.Combine(rootPath, path);
			if (dir == null || !Directory.Exists(dir)) return found.ToArray();
			foreach (string f in Directory.GetFiles(dir)) {
				string rel = (path.Length > 0 ? path + "/" : "") + Path.GetFileNameWithoutExtension(f);
				Object o = LoadFile(rel, type);
				if (o != null && type.IsInstanceOfType(o)) found.Add(Load(rel, type));
			}
			return found.ToArray();
		}
		/// <summary>
		/// Completes at once and frees nothing, unlike Unity, which unloads assets that are no
		/// longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
		/// <summary>
		/// Does nothing in this stub; Unity frees the asset's loaded data.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		internal static void ClearCache() { cache.Clear(); }

		static Object LoadFile(string path, Type type)
		{
			if (rootPath == null) return null;
			string full = Path.Combine(rootPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir, name + ".*")) {
				string ext = Path.GetExtension(f).ToLowerInvariant();
				if (Path.GetFileNameWithoutExtension(f) != name) continue;
				if (ext == ".prefab" && type.IsAssignableFrom(typeof(GameObject)))
					return Prefab(name, File.ReadAllLines(f));
				if (Array.IndexOf(textExt, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
					return new TextAsset(File.ReadAllBytes(f)) { name = name };
				if (Array.IndexOf(imageExt, ext) >= 0 && type.IsAssignableFrom(typeof(Texture2D))) {
					// An image file gives a blank 2x2 texture whose pixels are never read from the
					// file, unlike Unity, which loads the image itself.
					return new Texture2D(2, 2) { name = name };
				}
				if (Array.IndexOf(audioExt, ext) >= 0 && type.IsAssignableFrom(typeof(AudioClip)))
					return new AudioClip { name = name };
			}
			return null;
		}

		/// <summary>A placeholder prefab holding the behaviours its description names, found by type name.</summary>
		static GameObject Prefab(string name, string[] lines)
		{
			GameObject prefab = GameObject.MakePlaceholder(name, false);
			foreach (string line in lines) {
				string entry = line.Trim();
				if (entry.EndsWith("]")) Engine.arrayLengths[entry.Substring(0, entry.IndexOf('['))] = int.Parse(entry.Substring(entry.IndexOf('[') + 1).TrimEnd(']'));
			}
			foreach (string line in lines) {
				string entry = line.Trim();
				if (entry.Length == 0 || entry.StartsWith("#") || entry.EndsWith("]")) continue;
				if (entry.StartsWith("-")) { Engine.FindChild(prefab.transform, entry.Substring(1), true).gameObject.SetActive(false); continue; }
				int colon = entry.IndexOf(':');
				string typeName = entry.Substring(colon + 1).Trim();
				Type type = null;
				foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((type = a.GetType(typeName)) != null) break;
				if (type == null) { Debug.LogWarning("prefab " + name + ": no behaviour " + typeName); continue; }
				Transform holder = colon < 0 ? prefab.transform : Engine.FindChild(prefab.transform, entry.Substring(0, colon).Trim(), true);
				if (holder.gameObject.GetComponents(type).Length == 0) holder.gameObject.AddComponent(type);
			}
			Engine.arrayLengths.Clear();
			return prefab;
		}

		/// <summary>A blank asset of the asked type for art that is not there.</summary>
		internal static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject))
				return GameObject.MakePlaceholder(name, false);
			if (typeof(Component).IsAssignableFrom(type))
				return GameObject.MakePlaceholder(name, false).GetComponent(type);
			if (type.IsAbstract) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
	}

	public partial class TextAsset : Object
	{
		byte[] data;
		internal TextAsset() { data = new byte[0]; }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return WWW.Decode(data); } }
		public override string ToString() { return text; }
	}

	/// <summary>WWW over real HTTP (HttpClient) and file:// URLs; runs in the background and is a yield instruction.
	/// Asked whether it is done, it waits for the answer (up to 30 s), so that frame counts do not hang on the
	/// machine's speed.</summary>
	public partial class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		Task fetch;
		byte[] data;
		string err;
		AssetBundle bundle;
		Texture2D tex;

		public string url { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; }

		public WWW(string url) : this(url, null, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null) { }
		WWW(string url, byte[] postData, Dictionary<string, string> headers, string cacheFile)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			fetch = Task.Run(() => Fetch(postData, headers, cacheFile));
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers, string cacheFile)
		{
			try {
				if (cacheFile != null && File.Exists(cacheFile)) {
					data = File.ReadAllBytes(cacheFile);
				} else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
					data = File.ReadAllBytes(new Uri(url).LocalPath);
				} else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
					HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
					if (postData != null) {
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers) {
							if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) {
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							} else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					using (HttpResponseMessage res = await http.SendAsync(req).ConfigureAwait(false)) {
						data = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						foreach (var h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						foreach (var h in res.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				} else {
					err = "<url> malformed";
				}
				if (err == null && cacheFile != null && !File.Exists(cacheFile)) {
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, data);
				}
			} catch (Exception e) {
				err = e.InnerException != null ? e.InnerException.Message : e.Message;
			} finally {
				done = true;
			}
		}

		public bool isDone { get { if (!done) fetch.Wait(TimeSpan.FromSeconds(30)); return done; } }
		/// <summary>
		/// Jumps from 0 to 1 when the fetch ends, unlike Unity, which reports partial download
		/// progress.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return Decode(bytes); } }
		public Texture2D texture
		{
			get
			{
				// Always a blank 2x2 texture that is never built from the downloaded bytes, unlike
				// Unity, which decodes the image data into it.
				if (tex == null) tex = new Texture2D(2, 2);
				return tex;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done && err == null) bundle = new AssetBundle(url);
				return bundle;
			}
		}
		/// <summary>
		/// Does nothing here, while Unity's Dispose releases the request.
		/// </summary>
		public void Dispose() { }

		internal static string Decode(byte[] b)
		{
			string s = Encoding.UTF8.GetString(b ?? new byte[0]);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		/// <summary>
		/// The crc argument is ignored, so a cached file is never checked against it, unlike Unity,
		/// which checks a non-zero crc.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, null, null, Caching.FileFor(url, version)); }
	}

	/// <summary>A bundle is a downloaded or local file; its contents are not read, so Load gives a blank placeholder of the asked type.</summary>
	public partial class AssetBundle : Object
	{
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal AssetBundle() { }
		internal AssetBundle(string source) { name = source; }

		public Object Load(string name, Type type)
		{
			string key = type.FullName + "|" + name;
			Object o;
			if (!loaded.TryGetValue(key, out o)) loaded[key] = o = Resources.Placeholder(name, type);
			return o;
		}
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) if (o is GameObject) Object.DestroyImmediate(o); else if (o != null) o.destroyed = true;
			loaded.Clear();
		}
	}

	public partial class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset) : base(true) { this.asset = asset; }
		public Object asset { get; private set; }
	}

	/// <summary>The download cache: files under persistentDataPath/Caching, one per url and version.</summary>
	public static partial class Caching
	{
		public static bool ready { get { return true; } }
		static string Folder { get { return Path.Combine(Application.persistentDataPath, "Caching"); } }
		internal static string FileFor(string url, int version)
		{
			byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(url));
			return Path.Combine(Folder, Convert.ToHexString(h) + "_" + version);
		}
		public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }
	}

	public enum TextureFormat { ARGB32 = 5 }

	public partial class Texture : Object
	{
	}

	public partial class Texture2D : Texture
	{
		internal Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// Width, height, format and mipmap are all ignored and the texture keeps no size, unlike
		/// Unity, which creates a texture of that size and format.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}
		/// <summary>Lays the textures out on an even grid; returns each one's rect in 0..1 UV space.</summary>
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
		{
			int n = textures.Length, cells = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(n)));
			Rect[] rects = new Rect[n];
			for (int i = 0; i < n; i++) rects[i] = new Rect((i % cells) / (float)cells, (i / cells) / (float)cells, 1f / cells, 1f / cells);
			return rects;
		}
	}

	public partial class Shader : Object
	{
		internal static readonly Dictionary<string, Shader> cache = new Dictionary<string, Shader>();
		internal Shader() { }
		public static Shader Find(string name)
		{
			Shader s;
			// Every name gives a shader, unknown names included, unlike Unity, which returns null
			// for a shader it cannot find.
			if (!cache.TryGetValue(name, out s)) cache[name] = s = new Shader { name = name };
			return s;
		}
	}

	public partial class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		/// <summary>
		/// The shader argument is ignored and not kept, unlike Unity, where it becomes the
		/// material's shader.
		/// </summary>
		public Material(Shader shader) { }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string p, Color c) { props[p] = c; }
		public Color GetColor(string p) { object v; return props.TryGetValue(p, out v) && v is Color ? (Color)v : Color.white; }
		public void SetFloat(string p, float f) { props[p] = f; }
		public void SetTexture(string p, Texture t) { props[p] = t; }
		public Texture GetTexture(string p) { object v; return props.TryGetValue(p, out v) ? v as Texture : null; }
		internal override void AfterClone() { props = new Dictionary<string, object>(props); }
	}

	public partial class Mesh : Object
	{
		public Vector2[] uv { get; set; } = new Vector2[0];
	}

	public partial class Font : Object
	{
	}

	public partial class AudioClip : Object
	{
		public float length { get; set; }
	}

	public partial class AnimationClip : Object
	{
	}
}
