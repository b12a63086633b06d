// Stand-in for the Unity engine (UnityEngine): camera, textures (real PNG encoding), materials, renderers, audio, animation, particles. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float[] cull = new float[32];
        public bool orthographic = true;
        public float orthographicSize = 5, aspect = 16f / 9f;
        public RenderTexture targetTexture;
        public float[] layerCullDistances { get { return (float[])cull.Clone(); } set { cull = new float[32]; Array.Copy(value, cull, Math.Min(32, value.Length)); } }
        public static Camera main => Engine.comps.OfType<Camera>().FirstOrDefault(c => c.enabled && !c.destroyed && Engine.Live(c.go, false) && c.CompareTag("MainCamera"));
        public void Render() { }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            return new Vector3(l.x / (2 * orthographicSize * aspect) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z));
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        internal Color[] pixels;
        protected void Init(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { Init(width, height); }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { Init(width, height); }
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt == null) { Debug.LogError("ReadPixels: no active RenderTexture"); return; }
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y;
                    if (sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height) SetPixel(destX + x, destY + y, rt.pixels[sy * rt.width + sx]);
                }
        }
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var hdr = new List<byte>();
            hdr.AddRange(BE(width)); hdr.AddRange(BE(height)); hdr.AddRange(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", hdr.ToArray()); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BE(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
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

    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; if (shader != null) name = shader.name; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
    }
    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? lengthSamples / (float)frequency : 0 };
        }
    }
    public class AnimationClip : Object { public float length = 1; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer
    {
        List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };
        public int positionCount
        {
            get { return points.Count; }
            set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
        }
        public void SetPosition(int index, Vector3 p) { points[index] = p; }
        public Vector3 GetPosition(int index) => points[index];
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1, time;
        public WrapMode wrapMode;
        internal bool playing;
        public float length => clip != null ? clip.length : 0;
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        internal override void OnCloned()
        {
            states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, time = s.time, wrapMode = s.wrapMode, playing = s.playing }).ToList();
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = wrapMode });
            if (this.clip == null) this.clip = clip;
        }
        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public bool isPlaying => states.Any(s => s.playing);
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
        public bool Play()
        {
            if (clip == null) return false;
            AnimationState s = states.FirstOrDefault(x => x.clip == clip);
            if (s == null) { AddClip(clip, clip.name); s = this[clip.name]; }
            return Play(s.name);
        }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s) { o.playing = false; o.time = 0; }
            if (!s.playing) s.time = s.speed < 0 ? s.length : 0;
            s.playing = true;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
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
        public bool mute, isPlaying;
        public float volume = 1;
        public AudioClip clip;
        public List<AudioClip> played = new List<AudioClip>();
        internal override void OnCloned() { played = new List<AudioClip>(); isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (!mute && clip != null) played.Add(clip); }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
