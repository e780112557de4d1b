// Stand-in for the Unity engine (not Unity's code): rendering, audio, animation, particles, video,
// 2D joints and post-processing components as plain data holders; nothing is drawn or played.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Shader : Object
    {
        internal static HashSet<string> known = new HashSet<string>();
        public static Shader Find(string name) => known.Contains(name) ? new Shader { name = name } : null;
    }

    public class Material : Object
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        internal HashSet<string> keywords = new HashSet<string>();
        internal Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            values = new Dictionary<string, object>(source.values);
            keywords = new HashSet<string>(source.keywords);
        }
        T Get<T>(string key) => values.TryGetValue(key, out var v) && v is T t ? t : default;
        public Color color { get => Get<Color>("_Color"); set => values["_Color"] = value; }
        public void SetColor(string key, Color c) => values[key] = c;
        public Color GetColor(string key) => Get<Color>(key);
        public void SetFloat(string key, float f) => values[key] = f;
        public float GetFloat(string key) => Get<float>(key);
        public void SetVector(string key, Vector4 v) => values[key] = v;
        public void SetTextureOffset(string key, Vector2 v) => values[key + "_ST"] = v;
        public Vector2 GetTextureOffset(string key) => Get<Vector2>(key + "_ST");
        public void EnableKeyword(string k) => keywords.Add(k);
    }

    public class Renderer : Component
    {
        Material instance;
        Renderer instanceOwner;
        public bool enabled { get; set; } = true;
        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instanceOwner != this)
                {
                    instance = instance is Material m ? new Material(m) : new Material((Shader)null);
                    instanceOwner = this;
                }
                return instance;
            }
            set { instance = value; instanceOwner = this; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1;
        public float range { get; set; } = 10;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1;
        public static float reflectionIntensity { get; set; } = 1;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public class Sprite : Object { }
    public class Font : Object { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public static class Cursor
    {
        public static Texture2D current { get; private set; }
        /// <summary>
        /// Only records the texture; the hotspot and mode are ignored and nothing changes on
        /// screen, whereas Unity replaces the cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => current = texture;
    }

    public static class ScreenCapture
    {
        // There is no renderer: the file is a blank (black) PNG of the screen's size.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            // The file is written at once, while Unity writes it after the current frame has
            // rendered.
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, w);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), h);
            header[8] = 8; header[9] = 2;
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                for (int y = 0; y < h; y++) z.Write(new byte[1 + 3 * w]);
            using var file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
        }

        static void Chunk(Stream file, string type, byte[] data)
        {
            var bytes = new byte[data.Length + 12];
            BinaryPrimitives.WriteInt32BigEndian(bytes, data.Length);
            for (int i = 0; i < 4; i++) bytes[4 + i] = (byte)type[i];
            data.CopyTo(bytes, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < bytes.Length - 4; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BinaryPrimitives.WriteUInt32BigEndian(bytes.AsSpan(bytes.Length - 4), ~crc);
            file.Write(bytes);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal static float[] spectrum = new float[0];
        public List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; played.Add(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => played.Add(c);
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            // Every playing source copies the one shared spectrum table, and channel and window
            // are ignored; Unity analyses each source's own audio.
            Array.Clear(samples);
            if (isPlaying) Array.Copy(spectrum, samples, Math.Min(spectrum.Length, samples.Length));
        }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<int, bool> bools = new Dictionary<int, bool>();
        /// <summary>
        /// Uses string.GetHashCode, which .NET randomizes per process, so ids differ between runs;
        /// Unity's hashes stay the same.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        public bool GetBool(string name) => bools.TryGetValue(StringToHash(name), out bool b) && b;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => bools[id] = value;
    }

    public class ParticleSystem : Component
    {
        internal List<Particle> particles = new List<Particle>();
        internal float rate = 10;
        internal Color startColor = Color.white;
        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };
        /// <summary>
        /// Play and Pause do nothing here; particles appear only through SetParticles, while Unity
        /// starts and pauses emission and simulation.
        /// </summary>
        public void Play() { }
        public void Pause() { }
        public int GetParticles(Particle[] into)
        {
            int n = Math.Min(into.Length, particles.Count);
            particles.CopyTo(0, into, 0, n);
            return n;
        }
        public void SetParticles(Particle[] from, int count)
        {
            particles.Clear();
            for (int i = 0; i < count; i++) particles.Add(from[i]);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get => system.rate; set => system.rate = value.constant; }
        }
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value.color; }
        }
        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float f) => new MinMaxCurve { constant = f };
        }
        public struct MinMaxGradient
        {
            public Color color;
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient { color = c };
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
    }
    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }
    public class HingeJoint2D : AnchoredJoint2D { }
    public class Rigidbody2D : Component { }

    public class Canvas : Behaviour { }
    public class RectTransform : Transform { }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture }

    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip { get; set; }
        public RenderTexture targetTexture { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public bool isLooping { get; set; }
        /// <summary>
        /// Stored only: nothing here starts playback when the component wakes, whereas Unity plays
        /// the clip on awake when this is true.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public double time { get; set; }
        /// <summary>
        /// Sets time assuming 30 frames per second, whatever the clip; Unity uses the clip's frame
        /// rate. There is no getter here.
        /// </summary>
        public long frame { set => time = value / 30.0; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;

        // Time runs while playing; the end of the clip fires loopPointReached.
        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (clip != null && time >= clip.length)
            {
                if (isLooping) time = 0; else { time = clip.length; isPlaying = false; }
                loopPointReached?.Invoke(this);
            }
        }
    }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>Stand-in for the post-processing package's component: only enabled.</summary>
    public class PostProcessingBehaviour : MonoBehaviour { }

    /// <summary>Stand-in for the post-processing package's helper.</summary>
    public static class GraphicsUtils
    {
        public static void Destroy(Object o) => Object.Destroy(o);
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>A script imports this namespace; Unity declares this enum in it.</summary>
    public enum ShadowCastingMode { Off, On }
}
