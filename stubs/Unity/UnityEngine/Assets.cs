// Stand-in for UnityEngine's built-in components and assets (Camera, colliders, renderers, particle
// systems, animation, audio, textures, text assets) and for coroutine yield types and WWW.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; }
		public float depth { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; }
		public Collider() { enabled = true; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; }
	}

	public class Material : Object
	{
		public int renderQueue { get; set; }
	}

	public class Renderer : Component
	{
		readonly Material material = new Material();
		public Material sharedMaterial { get { return material; } }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public Color startColor { get; set; }
		public float startSize { get; set; }
		public float startRotation { get; set; }
		public bool enableEmission { get; set; }
		public bool isPaused { get { return false; } }
		public bool isStopped { get { return !playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Clear does nothing here, while Unity's ParticleSystem.Clear removes the particles
		/// already emitted.
		/// </summary>
		public void Clear() { }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Play returns true and plays nothing here; Unity's Animation.Play starts the default clip
		/// and returns false when there is none.
		/// </summary>
		public bool Play() { return true; }
		public void Stop() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; }
		/// <summary>
		/// Play only writes a log line here; Unity's AudioSource.Play outputs the clip's sound.
		/// </summary>
		public void Play() { Debug.Log("[sound] play " + (clip == null ? name : clip.name) + (loop ? " (loop)" : string.Empty)); }
		public void Stop() { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		int width, height;
		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Any non-empty data counts as loaded here, and the size stays as it was; Unity's
		/// LoadImage decodes PNG or JPG data, resizes the texture and returns false on data it
		/// cannot read.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		// A blank picture of the texture's size, as a real PNG file.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3], 0, 1 + width * 3);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			Put(header, 0, width);
			Put(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4];
			Put(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			s.Write(body, 0, body.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			byte[] c = new byte[4];
			Put(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}

	// A real HTTP GET, done in the background; a coroutine that yields it resumes when it is done.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url)
		{
			Task.Run(async delegate ()
			{
				try
				{
					HttpResponseMessage response = await client.GetAsync(url);
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = ((int)response.StatusCode) + " " + response.ReasonPhrase;
				}
				catch (Exception e) { failure = e.Message; }
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public string error { get { return failure; } }
		public void Dispose() { }
	}
}
