// Stand-in for the Unity engine: cameras, renderers, materials, textures, lights, particles,
// meshes and the animator. Nothing is drawn; the state the scripts set and read is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material(Shader shader) { }
        public Material(Material source)
        {
            name = source.name; color = source.color; mainTexture = source.mainTexture;
            foreach (var o in source.offsets) offsets[o.Key] = o.Value;
        }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
    }

    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGB24, ARGB32 }
    public class Texture : Object
    {
        public TextureWrapMode wrapMode = TextureWrapMode.Clamp;
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false)
        {
            this.width = width; this.height = height;
            pixels = new Color32[width * height];
        }
        /// <summary>Reads from the active render texture; nothing is rendered here, so the pixels stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width); WriteInt(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4]; WriteInt(len, 0, data.Length); s.Write(len, 0, 4);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            byte[] c = new byte[4]; WriteInt(c, 0, (int)~crc); s.Write(c, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool instanced;
        public Material material
        {
            get
            {
                if (!instanced) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector2[] uv = new Vector2[0];
        /// <summary>The engine's stock cube: 24 vertices, four a face, each face mapped once.</summary>
        internal static Mesh Cube()
        {
            Mesh m = new Mesh { name = "Cube" };
            m.uv = new Vector2[24];
            for (int f = 0; f < 6; f++)
            {
                m.uv[f * 4] = new Vector2(0, 0); m.uv[f * 4 + 1] = new Vector2(1, 0);
                m.uv[f * 4 + 2] = new Vector2(0, 1); m.uv[f * 4 + 3] = new Vector2(1, 1);
            }
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool instanced;
        public Mesh mesh
        {
            get
            {
                if (!instanced && sharedMesh != null) { sharedMesh = new Mesh { name = sharedMesh.name, uv = (Vector2[])sharedMesh.uv.Clone() }; instanced = true; }
                return sharedMesh;
            }
            set { sharedMesh = value; instanced = true; }
        }
    }
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool enableEmission = true;
        public bool playOnAwake = true;
        float startedAt = float.NegativeInfinity;
        bool playing;
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        /// <summary>Alive while playing and within its duration.</summary>
        public bool IsAlive() { return playing && Time.time - startedAt < duration; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
            if (orthographic)
            {
                Vector3 o = transform.position + transform.right * (nx * orthographicSize * Aspect) + transform.up * (ny * orthographicSize);
                return new Ray(o, transform.forward);
            }
            float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3(nx * t * Aspect, ny * t, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float nx, ny;
            if (orthographic) { nx = local.x / (orthographicSize * Aspect); ny = local.y / orthographicSize; }
            else
            {
                float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                nx = local.x / (local.z * t * Aspect); ny = local.y / (local.z * t);
            }
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }

        /// <summary>
        /// Does nothing here. In Unity this draws the camera's view into its target texture, so a
        /// later ReadPixels in this stub finds nothing drawn.
        /// </summary>
        public void Render() { }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
    public class ScriptableObject : Object { }
    public struct AnimatorStateInfo { }

    /// <summary>Keeps its parameters; on its first frame it enters its state behaviours, as its controller would.</summary>
    public class Animator : Behaviour
    {
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        bool entered;
        readonly int createdFrame = Time.frameCount;
        /// <summary>
        /// The value is only stored here. Nothing reads it back, and it drives no transitions,
        /// while in Unity parameters feed the controller's state machine.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        internal void Tick()
        {
            if (entered || Time.frameCount <= createdFrame) return;
            entered = true;
            foreach (StateMachineBehaviour b in behaviours.ToArray())
            {
                try { b.OnStateEnter(this, new AnimatorStateInfo(), 0); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        public AudioRolloffMode rolloffMode;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;
        /// <summary>
        /// Unity sets isPlaying back to false once a clip that does not loop ends. Here it stays
        /// true until Stop is called.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        /// <summary>There is no Java runtime here: the call is logged and the default returned.</summary>
        public T Call<T>(string method, params object[] args) { Debug.Log("AndroidJavaObject " + className + "." + method + "(" + string.Join(", ", args) + ")"); return default(T); }
        public T GetStatic<T>(string field)
        {
            Debug.Log("AndroidJavaObject " + className + "." + field);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
            return default(T);
        }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Unity returns false when no exposed parameter has that name. This stub accepts any name
        /// and always returns true.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        /// <summary>
        /// Gives false for any name that SetFloat has not stored yet, while Unity reads the value
        /// of the exposed parameter.
        /// </summary>
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
        public AudioMixerSnapshot activeSnapshot;
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer; }
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;
        /// <summary>
        /// Unity blends toward the snapshot over timeToReach seconds. This stub ignores the time
        /// and switches the mixer's snapshot at once, and it does nothing when no mixer is set.
        /// </summary>
        public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.activeSnapshot = this; }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// Empty here, so no blur is applied, while the standard asset blurs the camera image.
    /// </summary>
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
