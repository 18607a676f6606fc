// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Named material values (colours, floats, ints, arrays, vectors); draws nothing.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        internal Renderer m_owner;
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, object> pair in source.m_values)
            {
                m_values[pair.Key] = pair.Value is float[] array ? (float[])array.Clone() : pair.Value;
            }
        }

        internal override Object CloneObject() => new Material(this);
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        T Get<T>(string name, T missing) => m_values.TryGetValue(name, out object v) && v is T t ? t : missing;

        public void SetFloat(string name, float value) => m_values[name] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetInt(string name, int value) => m_values[name] = value;
        public int GetInt(string name) => Get(name, 0);
        public void SetColor(string name, Color value) => m_values[name] = value;

        /// <summary>An unknown colour reads as white.</summary>
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetFloatArray(string name, float[] values) => m_values[name] = values is null ? null : (float[])values.Clone();
        public float[] GetFloatArray(string name) => Get<float[]>(name, null);
    }

    /// <summary>Anything drawn; keeps sorting and materials.</summary>
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        /// <summary>This renderer's own copy of the shared material (a default one when there is none), made on first use.</summary>
        public Material material
        {
            get
            {
                Material shared = sharedMaterial;
                if (shared is null || !ReferenceEquals(shared.m_owner, this))
                {
                    // The copy keeps the shared material's name, while Unity adds " (Instance)" to
                    // it.
                    material = shared = shared is null ? new Material() : new Material(shared);
                    shared.m_owner = this;
                }
                return shared;
            }
            set
            {
                if (m_materials.Length == 0) m_materials = new Material[1];
                m_materials[0] = value;
            }
        }

        public Material sharedMaterial { get => m_materials.Length > 0 ? m_materials[0] : null; set => material = value; }

        public Material[] materials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = value is null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>
        /// Unity computes a renderer's bounds from what it draws, but here they are always an empty
        /// box at the transform's position.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>An image asset; only a name here.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        /// <summary>
        /// The body is empty because no trail points are stored; in Unity this erases the trail
        /// drawn so far.
        /// </summary>
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[2];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int positionCount { get => m_positions.Length; set => Array.Resize(ref m_positions, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) => m_positions[index] = position;
        public Vector3 GetPosition(int index) => m_positions[index];
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Material trailMaterial { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;

        /// <summary>Creates an empty Mesh when there is none.</summary>
        public Mesh mesh { get => m_mesh ??= new Mesh(); set => m_mesh = value; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    /// <summary>Play state only. With playOnAwake it plays whenever its object becomes live; one that does not loop stops after its duration.</summary>
    public class ParticleSystem : Component
    {
        bool m_playing;
        bool m_paused;

        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float time { get; set; }
        public int particleCount { get; set; }
        public bool isPlaying => m_playing && !m_paused;
        public bool isStopped => !m_playing && !m_paused;

        internal override void OnLiveChanged(bool live)
        {
            if (live && playOnAwake) Play(false);
        }

        ParticleSystem[] Targets(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_playing = true;
                p.m_paused = false;
            }
        }

        /// <summary>
        /// Unity keeps isStopped false until the emitted particles have died, but here the state is
        /// cleared at once and time goes back to 0.
        /// </summary>
        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_playing = false;
                p.m_paused = false;
                p.time = 0f;
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_playing = false;
                p.m_paused = true;
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.particleCount = 0;
            }
        }

        /// <summary>The player loop's tick: a playing system's time runs on; one that does not loop stops at its duration.</summary>
        internal void Tick(float deltaTime)
        {
            if (isPlaying && (time += deltaTime) >= duration)
            {
                if (loop) time %= duration;
                else Stop(false);
            }
        }
    }

    /// <summary>An orthographic camera: Render only counts; screen mapping is plain and linear.</summary>
    public class Camera : Behaviour
    {
        float? m_aspect;

        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public int renderCount;
        public float aspect { get => m_aspect ?? (float)Screen.width / Screen.height; set => m_aspect = value; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The first live, enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.objects)
                {
                    if (go.m_live && go.tag == "MainCamera")
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam is not null && cam.enabled) return cam;
                    }
                }
                return null;
            }
        }

        public void Render() => renderCount++;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            // Unity returns z as the distance from the camera in world units, but here the input z
            // is passed through unchanged.
            return new Vector3((position.x - c.x) / w * pixelWidth + pixelWidth / 2f, (position.y - c.y) / h * pixelHeight + pixelHeight / 2f, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2f, w = h * aspect;
            // Unity reads the input z as a distance in front of the camera, but here it becomes
            // the world z unchanged.
            return new Vector3((position.x - pixelWidth / 2f) / pixelWidth * w + c.x, (position.y - pixelHeight / 2f) / pixelHeight * h + c.y, position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public struct CharacterInfo
    {
        public int index;
        public int advance { get; set; }
    }

    /// <summary>Every character is half the font size wide.</summary>
    public class Font : Object
    {
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo { index = ch, advance = (int)Math.Round(size / 2.0) };
            // Every character is reported as present, while Unity returns false for a character
            // the font has not yet rendered.
            return true;
        }
    }
}
