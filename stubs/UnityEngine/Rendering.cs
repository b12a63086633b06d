// Stand-in for the Unity engine (UnityEngine): camera, textures (real PNG encoding), materials, renderers, audio, animation, particles. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    // Orthographic (size 5, aspect 16:9), viewport points in its local frame.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Size and aspect are fixed here, unlike Unity, where they come from orthographicSize and
        /// the screen or target.
        /// </summary>
        const float size = 5, aspect = 16f / 9f;
        float[] cull = new float[32];
        public RenderTexture targetTexture;
        public float[] layerCullDistances { get { return (float[])cull.Clone(); } set { Array.Copy(value, cull = new float[32], Math.Min(32, value.Length)); } }
        public static Camera main => Engine.comps.OfType<Camera>().FirstOrDefault(c => c.enabled && c.live && c.tag == "MainCamera");
        public void Render() { }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            return new Vector3(l.x / (2 * size * aspect) + 0.5f, l.y / (2 * size) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => transform.TransformPoint(new Vector3((v.x - 0.5f) * 2 * size * aspect, (v.y - 0.5f) * 2 * size, v.z));
    }

    // Nothing renders: every pixel stays clear.
    public class Texture : Object
    {
        public readonly int width, height;
        internal Texture(int w, int h) { width = w; height = h; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) : base(width, height) { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }
        public void Apply() { }
        /// <summary>
        /// Copies no pixels in this stub.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (RenderTexture.active == null) Debug.LogError("ReadPixels: no active RenderTexture");
        }
        // RGBA 8-bit PNG: rows of filter byte 0 and clear pixels, zlib data, CRC32 per chunk.
        public byte[] EncodeToPNG()
        {
            var z = new MemoryStream();
            byte[] raw = new byte[height * (1 + 4 * width)];
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", BE(width).Concat(BE(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BE(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] td = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in td)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BE(data.Length), 0, 4); s.Write(td, 0, td.Length); s.Write(BE((int)~crc), 0, 4);
        }
    }

    /// <summary>
    /// Returns a new shader for any name, where Unity gives null for a shader it cannot find.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Material : Object { public Material(Shader shader) { name = shader.name; } }
    public class Sprite : Object { }
    public class AudioClip : Object
    {
        /// <summary>
        /// The length, channels and frequency are ignored, so the clip holds no samples, unlike
        /// Unity.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }
    public class AnimationClip : Object { public float length = 1; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        /// <summary>
        /// This getter returns the shared material itself, while Unity's material getter makes a
        /// copy for this renderer.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class LineRenderer : Renderer { public void SetPosition(int index, Vector3 p) { } }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1, time;
        public WrapMode wrapMode;
        internal bool playing;
        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
        public float length => clip != null ? clip.length : 0;
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        internal override void OnCloned() { states = states.Select(s => s.Copy()).ToList(); }
        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
            if (this.clip == null) this.clip = clip;
        }
        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public bool isPlaying => states.Any(s => s.playing);
        public bool IsPlaying(string name) => states.Any(s => s.name == name && s.playing);
        public bool Play() => clip != null && Play(states.First(s => s.clip == clip).name);
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s) { o.playing = false; o.time = 0; }
            if (!s.playing) s.time = s.speed < 0 ? s.length : 0;
            s.playing = true;
            return true;
        }
        internal override void EngineTick()
        {
            foreach (AnimationState s in states.Where(x => x.playing).ToList())
            {
                s.time += Time.deltaTime * s.speed;
                if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.ClampForever) continue;
                if (s.time >= s.length || s.time <= 0) { s.time = Mathf.Clamp(s.time, 0, s.length); s.playing = false; }
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public List<AudioClip> played = new List<AudioClip>();
        internal override void OnCloned() { played = new List<AudioClip>(); }
        /// <summary>
        /// Nothing is heard: the clip is only added to played and volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (!mute && clip != null) played.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
