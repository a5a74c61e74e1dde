// Stand-in for Unity's rendering types: assets (Texture, Texture2D, Cubemap, RenderTexture, Sprite, Mesh, Material,
// ProceduralMaterial, GUISkin) and components (Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, Camera,
// Light, ReflectionProbe, ParticleEmitter, WindZone), plus GUILayout, Gizmos and Handheld. Nothing is drawn: each
// keeps the values that scripts set and read back.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// These texture and sprite types hold no image, size or format, unlike Unity's, which carry
    /// pixel data.
    /// </summary>
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Cubemap : Texture { }
    public class RenderTexture : Texture { }
    public class Sprite : Object { }
    public class GUISkin : ScriptableObject { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int blendShapeCount;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { name = source.name; foreach (var kv in source.values) values[kv.Key] = kv.Value; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string property, Color value) => values[property] = value;
        public Color GetColor(string property) => values.TryGetValue(property, out object v) ? (Color)v : Color.white;
        public void SetFloat(string property, float value) => values[property] = value;
        public float GetFloat(string property) => values.TryGetValue(property, out object v) ? (float)v : 0f;
        public void SetTexture(string property, Texture value) => values[property] = value;
        public Texture GetTexture(string property) => values.TryGetValue(property, out object v) ? (Texture)v : null;
    }

    public class ProceduralMaterial : Material
    {
        public void SetProceduralFloat(string name, float value) => SetFloat(name, value);
        public float GetProceduralFloat(string name) => GetFloat(name);
        public void SetProceduralColor(string name, Color value) => SetColor(name, value);
        /// <summary>
        /// Nothing is generated: the procedural values are only stored, while Unity rebuilds the
        /// material's textures from them.
        /// </summary>
        public void RebuildTextures() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material instance;
        /// <summary>As in Unity, reading it gives the renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (instance == null && sharedMaterial != null) { instance = (Material)Instantiate(sharedMaterial); instance.name = sharedMaterial.name + " (Instance)"; }
                return instance ?? sharedMaterial;
            }
            set { instance = value; sharedMaterial = value; }
        }
        /// <summary>
        /// Only one material is kept, so the getter gives a one-element array and the setter drops
        /// all but the first, unlike Unity, which keeps one material per submesh.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public Mesh sharedMesh;
        public bool updateWhenOffscreen;
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out float w) ? w : 0f;
        /// <summary>The mesh as it stands: the shared mesh's vertices (blend shapes change nothing without art).</summary>
        public void BakeMesh(Mesh mesh) => mesh.vertices = sharedMesh != null ? (Vector3[])sharedMesh.vertices.Clone() : new Vector3[0];
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public bool useWorldSpace = true;
        public float startWidth, endWidth;
        public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        /// <summary>
        /// The point count becomes the array's length, unlike Unity, where positionCount must be
        /// set first and stays as it was.
        /// </summary>
        public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class ReflectionProbe : Behaviour
    {
        public int renderCount;
        public int RenderProbe() => ++renderCount;
        public int RenderProbe(RenderTexture target) => ++renderCount;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public bool enabled = true;
    }

    public class WindZone : Component
    {
        public float windMain = 1f;
        public float windTurbulence = 1f;
    }

    public static class GUILayout
    {
        /// <summary>
        /// No button is ever pressed and nothing is drawn: each call returns false.
        /// </summary>
        public static bool Button(string text, params object[] options) => false;
        public static bool RepeatButton(string text, params object[] options) => false;
        public static void Label(string text, params object[] options) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Handheld
    {
        /// <summary>Counts vibrations: there is no device to shake.</summary>
        public static int vibrations;
        public static void Vibrate() => vibrations++;
    }
}
