// Stand-in for Unity's engine API (Resources, AssetBundle and the asset, audio and rendering types, as plain values); not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, null); }

		// A text file (path + .xml/.txt/.bytes under PlayerLoop.ResourcesPath) is a TextAsset. Anything else is
		// not written, so a blank placeholder of the asked type stands in (a prefab whose scripts do not run,
		// unless a builder registered for the path gives it what it holds; without a type, the folder tells what
		// it would have been); a missing TextAsset is null. The same
		// path gives the same asset again, as in Unity.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance;
			if (s_Loaded.TryGetValue(key, out Object asset)) return asset;
			string leaf = Path.GetFileName(path);
			foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
			{
				string file = Path.Combine(PlayerLoop.ResourcesPath, path + ext);
				if (asset == null && File.Exists(file)) asset = new TextAsset(File.ReadAllBytes(file)) { name = leaf };
			}
			Type type = systemTypeInstance ?? (path.StartsWith("Sound/") ? typeof(AudioClip) : path.StartsWith("Prefab/") ? typeof(GameObject) : typeof(Texture2D));
			if (asset != null && !type.IsInstanceOfType(asset) && systemTypeInstance != null) asset = null;
			else if (asset == null && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				GameObject prefab = new GameObject(leaf, true, true, null);
				PlayerLoop.BuildPrefab(path, prefab);
				asset = type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
			}
			else if (asset == null && type != typeof(TextAsset) && typeof(Object).IsAssignableFrom(type))
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = leaf;
			}
			return s_Loaded[key] = asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	// The stand-in's bundle: the 8 bytes "UnityWeb", then the main asset's bytes (a text asset).
	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get; private set; }

		public static AssetBundle FromBytes(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 8 || Encoding.ASCII.GetString(bytes, 0, 8) != "UnityWeb")
			{
				Debug.LogError("AssetBundle: the data is not a bundle");
				return null;
			}
			byte[] main = new byte[bytes.Length - 8];
			Array.Copy(bytes, 8, main, 0, main.Length);
			// A bundle with nothing after its header is blank art: a prefab placeholder; a PNG image is a texture.
			if (main.Length == 0) return new AssetBundle { mainAsset = new GameObject("blank art", true, true, null) };
			if (main.Length > 24 && Encoding.ASCII.GetString(main, 1, 3) == "PNG")
				return new AssetBundle { mainAsset = new Texture2D(BigEndian(main, 16), BigEndian(main, 20)) };
			return new AssetBundle { mainAsset = new TextAsset(main) };
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest { assetBundle = FromBytes(binary), isDone = true, progress = 1f };
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) DestroyImmediate(mainAsset);
			DestroyImmediate(this);
		}
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public sealed class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8).ReadToEnd(); } }
	}

	public class Texture : Object
	{
		public int width { get; protected set; } = 1;
		public int height { get; protected set; } = 1;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels;
		Texture2D() { }
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
		public void SetPixel(int x, int y, Color color) { (m_Pixels = m_Pixels ?? new Color[width * height])[y * width + x] = color; }
		public void Apply() { }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (!s_Shaders.TryGetValue(name, out Shader s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }
		public void CopyPropertiesFromMaterial(Material mat)
		{
			shader = mat.shader;
			mainTexture = mat.mainTexture;
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	// No sound device: the source keeps its settings.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float time { get; set; }
		public bool loop { get; set; }
		public void Play() { time = 0f; }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public sealed class AudioListener : Behaviour { }

	// No screen: world and screen coordinates are the same.
	public sealed class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}
}
