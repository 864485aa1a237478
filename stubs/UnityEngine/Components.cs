// Stand-in for the Unity engine's rendering, sound and body components. Nothing is rendered: a
// renderer holds its material's values for the example's text screen, and shaders and art are
// blank named placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D (int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, where a name that matches no shader
        /// gives null.
        /// </summary>
        public static Shader Find (string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material (Shader shader)
        {
            name = shader.name;
            color = Color.white;
        }

        public Material (Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            vectors = new Dictionary<string, Vector4>(source.vectors);
        }

        public Color color { get { return colors["_Color"]; } set { colors["_Color"] = value; } }

        public void SetFloat (string name, float value) { floats[name] = value; }
        public void SetColor (string name, Color value) { colors[name] = value; }
        public void SetVector (string name, Vector4 value) { vectors[name] = value; }

        public float GetFloat (string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool receiveShadows = true;
        /// <summary>
        /// Reading this field shares the one material, unlike Unity, where the first read of
        /// renderer.material makes a copy for this renderer alone.
        /// </summary>
        public Material material = new Material(Shader.Find("Diffuse"));

        internal override void Copied () { material = new Material(material); }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public static class Graphics
    {
        // Drawn for this frame only; the example's screen lists what the last frame drew.
        public static void DrawMesh (Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer)
        {
            Host.meshes.Add(new KeyValuePair<Mesh, Material>(mesh, material));
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                GameObject obj = GameObject.FindWithTag("MainCamera");
                return obj == null ? null : obj.GetComponent<Camera>();
            }
        }

        // Pixels from the bottom left corner, and the distance in front of the camera.
        public Vector3 WorldToScreenPoint (Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2 / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
            return new Vector3(Screen.width / 2 + p.x * focal / p.z, Screen.height / 2 + p.y * focal / p.z, p.z);
        }
    }

    public class Animation : Behaviour
    {
        public void Play (string animation) { Host.print("animation " + animation); }
    }

    public class GUITexture : Behaviour { }

    public class ParticleSystem : Component { }

    // Velocities and mass are held as values: no gravity and no forces move a body.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float mass = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the clip's name and the position, unlike Unity, which plays the clip there
        /// from a temporary audio source.
        /// </summary>
        public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
        {
            Host.print("sound " + clip.name + " at " + position);
        }
    }
}
