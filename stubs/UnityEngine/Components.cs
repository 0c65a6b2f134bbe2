// Stand-in for the Unity engine's rendering, animation and audio components and assets. Nothing
// is drawn and nothing sounds: each keeps what is set on it so that the game and the host can
// read it back. Texture2D holds real pixels and writes a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3 }

    /// <summary>An art asset; a blank placeholder here.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A sound asset; a blank placeholder here.</summary>
    public class AudioClip : Object
    {
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These properties keep and return the caller's own arrays. Unity's Mesh copies the data
        /// on each get and set.
        /// </summary>
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector2[] uv { get; set; }
        public Vector2[] uv2 { get; set; }
    }

    public class Texture : Object
    {
        internal int width;
        internal int height;
        internal Color32[] pixels;

        internal Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[Math.Max(0, width * height)];
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
        }

        /// <summary>Copies the given part of the screen, which reads as blank (black).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x, ty = destY + y;
                    if (tx < width && ty < height) pixels[ty * width + tx] = new Color32(0, 0, 0, 255);
                }
        }

        /// <summary>
        /// Does nothing in this stub; in Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>An 8-bit RGB PNG of the pixels, rows from the top.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b);
                }
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Fastest, true)) raw.WriteTo(z);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8; // bit depth
            header[9] = 2; // colour type: RGB
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            png.Write(length);
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            png.Write(body);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, Crc32(body));
            png.Write(crc);
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture(int width, int height) : base(width, height)
        {
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal Material()
        {
        }

        internal Color color
        {
            get => colors.TryGetValue("_Color", out var c) ? c : new Color(1, 1, 1, 1);
            set => colors["_Color"] = value;
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public void SetColor(string name, Color value) => colors[name] = value;
        internal Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        Material materialValue;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>Each renderer has its own material, made on first use.</summary>
        public Material material
        {
            get => materialValue ??= new Material();
            set => materialValue = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public Sprite sprite { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        float intensityValue = 1f;

        public Color color { get; set; } = new Color(1, 1, 1, 1);

        /// <summary>Never below zero, as in the engine.</summary>
        public float intensity { get => intensityValue; set => intensityValue = Math.Max(0f, value); }
    }

    /// <summary>Keeps its parameters and triggers; clips do not run.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        internal readonly List<string> triggerHistory = new List<string>();

        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>A bool parameter's value, or whether a trigger is set and not yet reset.</summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) ? b : triggers.Contains(name);

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            triggerHistory.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    public class AudioSource : Behaviour
    {
        bool paused;
        float volumeValue = 1f;

        public AudioClip clip { get; set; }

        /// <summary>Kept between 0 and 1, as in the engine.</summary>
        public float volume { get => volumeValue; set => volumeValue = Math.Clamp(value, 0f, 1f); }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Clear and Simulate do nothing here, and Play and Stop only flip isPlaying. In Unity,
        /// Clear removes the live particles and Simulate fast-forwards the system by t seconds.
        /// </summary>
        public void Clear() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The stub camera is always orthographic, and fieldOfView is only stored. A Unity camera
        /// is perspective by default and then projects with fieldOfView.
        /// </summary>
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        /// <summary>
        /// Read-only here and always taken from the screen; in Unity, aspect can also be set.
        /// </summary>
        public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.Objects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam is not null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>
        /// Ignores the camera's rotation, unlike Unity, which uses the camera's full transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(
                p.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
                p.z + position.z);
        }

        internal Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3(
                ((world.x - p.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((world.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
                world.z - p.z);
        }
    }
}
