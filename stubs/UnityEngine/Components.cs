// Stand-in for Unity's built-in components and assets: nothing is drawn or heard; each keeps the state
// the game sets on it (Animator parameters, particle counts, sprites, colours, colliders).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Material sharedMaterial { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class LineRenderer : Renderer
    {
        public Gradient colorGradient { get; set; }
        public Vector3[] positions = new Vector3[0];

        /// <summary>
        /// Keeps the caller's array itself, so later changes to it show here; Unity copies the
        /// points into the renderer.
        /// </summary>
        public void SetPositions(Vector3[] positions)
        {
            this.positions = positions;
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
        // How far the collider reaches from its object's position, for the trigger messages.
        internal virtual float Reach => 0;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; }
        internal override float Reach => Math.Max(size.x, size.y) / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        internal override float Reach => 0.5f;
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }

        public bool IsName(string name) => state == name;
    }

    // Keeps the parameters and the state played by name; no clip is played, so a played state takes one second.
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float stateStart;

        public float speed { get; set; } = 1;
        public AnimatorUpdateMode updateMode { get; set; }
        public string State => state;
        public IEnumerable<KeyValuePair<string, object>> Parameters => parameters;

        /// <summary>
        /// string.GetHashCode is randomised per process on .NET Core, so ids differ between runs;
        /// Unity's hash of a name is fixed.
        /// </summary>
        public static int StringToHash(string name)
        {
            int hash = name.GetHashCode();
            hashes[hash] = name;
            return hash;
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// An id not made by StringToHash throws KeyNotFoundException here; Unity does not throw
        /// for an unknown parameter.
        /// </summary>
        public void SetBool(int id, bool value) => SetBool(hashes[id], value);
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            state = stateName;
            stateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime);
        }

        public void Rebind()
        {
            parameters.Clear();
            state = "";
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = (Time.time - stateStart) * speed };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>
        /// Does nothing, and isPlaying stays as it was.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class AudioLowPassFilter : Behaviour
    {
    }

    public class AudioReverbFilter : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        internal static Camera current;

        public float orthographicSize { get; set; } = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Creates and caches a camera when the scene has none; Unity gives null when no camera is
        /// tagged as the main one.
        /// </summary>
        public static Camera main => current ??= Engine.objects.FirstOrDefault(o => o.name == "Main Camera")?.GetComponent<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>();
    }

    public class Material : Object
    {
    }

    public class Gradient
    {
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat
    {
        ARGB32,
        RGB24
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public enum ParticleSystemCustomData
    {
        Custom1,
        Custom2
    }

    public enum ParticleSystemShapeMultiModeValue
    {
        Random,
        Loop,
        PingPong,
        BurstSpread
    }

    // Counts and keeps the particles it emits; nothing moves them.
    public class ParticleSystem : Component
    {
        readonly List<Particle> particles = new List<Particle>();
        MinMaxCurve rate;
        MinMaxCurve velocityX;

        public int particleCount => particles.Count;
        public int emitted { get; private set; }
        public EmissionModule emission => new EmissionModule(this);
        /// <summary>
        /// A new module each time, linked to nothing, so settings made on it are lost.
        /// </summary>
        public ShapeModule shape => new ShapeModule();
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);

        public void Emit(int count)
        {
            emitted += count;
            for (int i = 0; i < count; i++)
            {
                // These particles never move, age or die; they leave only through SetParticles.
                particles.Add(new Particle { position = transform.position, startSize3D = Vector3.one });
            }
        }

        public int GetParticles(Particle[] array)
        {
            int n = Math.Min(array.Length, particles.Count);
            particles.CopyTo(0, array, 0, n);
            return n;
        }

        public void SetParticles(Particle[] array, int size)
        {
            particles.Clear();
            particles.AddRange(array.Take(size));
        }

        public int GetCustomParticleData(List<Vector4> customData, ParticleSystemCustomData streamIndex)
        {
            customData.Clear();
            customData.AddRange(particles.Select(p => new Vector4()));
            return particles.Count;
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant, constantMin = constant, constantMax = constant };
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get { return system.rate; }
                set { system.rate = value; }
            }
        }

        public struct ShapeModule
        {
            public ParticleSystemShapeMultiModeValue arcMode { get; set; }
            public Vector3 position { get; set; }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem system;

            internal VelocityOverLifetimeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve x
            {
                get { return system.velocityX; }
                set { system.velocityX = value; }
            }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Vector3 startSize3D { get; set; }

            public float GetCurrentSize(ParticleSystem system) => startSize3D.x;
        }
    }
}
