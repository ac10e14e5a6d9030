// Stand-in for the Unity engine (not Unity's code): nothing is drawn, but what the scripts set on
// cameras, renderers, materials, particles, animators and sounds is kept; a Texture2D encodes a
// real PNG of its (blank) pixels.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public class Camera : Behaviour {
		[SerializeField] internal float m_FieldOfView = 60f;
		public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (Component c in Engine.sceneComponents) {
					if (c is Camera cam && cam.isActiveAndEnabled && cam.CompareTag ("MainCamera")) return cam;
				}
				return null;
			}
		}
	}

	public class Canvas : Behaviour { }

	public class Material : Object {
		public Color color = Color.white;
		public Material (string name) { m_Name = name; }
	}

	public class Renderer : Component {
		[SerializeField] internal bool m_Enabled = true;
		[SerializeField] internal Material m_Material;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material sharedMaterial { get => m_Material; set => m_Material = value; }
		/// <summary>
		/// Unlike Unity, where reading material gives this renderer its own copy of the shared
		/// material, this stub returns and sets the very same material, so a change through it
		/// reaches every renderer that shares it.
		/// </summary>
		public Material material { get => m_Material; set => m_Material = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class LineRenderer : Renderer {
		internal readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3> ();
		public void SetPosition (int index, Vector3 position) => positions[index] = position;
	}

	public class ParticleSystem : Component {
		[SerializeField] internal bool m_Emitting = true;
		public EmissionModule emission => new EmissionModule { system = this };
		/// <summary>Writes through to its particle system.</summary>
		public struct EmissionModule {
			internal ParticleSystem system;
			public bool enabled { get => system.m_Emitting; set => system.m_Emitting = value; }
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public void SetFloat (string name, float value) => floats[name] = value;
		public void SetInteger (string name, int value) => ints[name] = value;
	}

	public class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { m_Name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Plays in real time: isPlaying until the clip's length has passed or Stop.</summary>
	public class AudioSource : Behaviour {
		[SerializeField] internal AudioClip m_Clip;
		float startedAt = float.NegativeInfinity;
		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public bool isPlaying => m_Clip && Time.unscaledTime - startedAt < m_Clip.length;
		public void Play () => startedAt = Time.unscaledTime;
		public void Stop () => startedAt = float.NegativeInfinity;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		readonly int width, height;
		readonly byte[] pixels;
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}
		/// <summary>Nothing is drawn, so the screen it reads is black.</summary>
		public void ReadPixels (Rect source, int destX, int destY) {
			// The source rectangle and destination offsets are ignored and every pixel is zeroed,
			// whereas Unity copies that rectangle of the active render target to the given
			// position.
			System.Array.Clear (pixels);
		}
		public void Apply () { }

		public byte[] EncodeToPNG () {
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			MemoryStream header = new MemoryStream ();
			WriteInt (header, width);
			WriteInt (header, height);
			header.Write (new byte[] { 8, 2, 0, 0, 0 });
			Chunk (png, "IHDR", header.ToArray ());
			MemoryStream data = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (data, CompressionLevel.Fastest, true)) {
				for (int row = height - 1; row >= 0; row--) {
					z.WriteByte (0);
					z.Write (pixels, row * width * 3, width * 3);
				}
			}
			Chunk (png, "IDAT", data.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void WriteInt (Stream s, int v) => s.Write (new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

		static void Chunk (Stream s, string type, byte[] data) {
			WriteInt (s, data.Length);
			byte[] typeBytes = Encoding.ASCII.GetBytes (type);
			s.Write (typeBytes);
			s.Write (data);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { typeBytes, data }) {
				foreach (byte b in part) {
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			WriteInt (s, (int)~crc);
		}
	}
}
