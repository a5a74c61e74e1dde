// Stand-in for Unity UI's graphics (UnityEngine.UI.Graphic, Text, Image, Canvas) and mesh effects (BaseMeshEffect,
// Shadow, VertexHelper, UIVertex). A graphic's mesh is a quad that passes through the mesh effects on its object
// when it is rebuilt, at the end of a frame in which it changed; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
        public override string ToString() => position + " " + (Color)color;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => vertices.Count;
        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => vertices.Add(v);
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }

        /// <summary>The triangles as a flat list, three vertices each.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            int start = vertices.Count;
            vertices.AddRange(stream);
            for (int i = 0; i < stream.Count; i++) indices.Add(start + i);
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper vh);
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        bool dirty = true;
        /// <summary>The size of the graphic's rectangle, centred on its position.</summary>
        public Vector2 size = new Vector2(100f, 100f);
        /// <summary>The triangles of the last rebuild, three vertices each (what the canvas would draw).</summary>
        public readonly List<UIVertex> mesh = new List<UIVertex>();

        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public void SetVerticesDirty() => dirty = true;

        protected virtual void OnEnable() => SetVerticesDirty();

        protected virtual void LateUpdate()
        {
            if (dirty) Rebuild();
        }

        public void Rebuild()
        {
            dirty = false;
            VertexHelper vh = new VertexHelper();
            float w = size.x / 2f, h = size.y / 2f;
            Vector3[] corners = { new Vector3(-w, -h), new Vector3(-w, h), new Vector3(w, h), new Vector3(w, -h) };
            foreach (Vector3 c in corners) vh.AddVert(new UIVertex { position = c, color = color });
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>())
                if (((Behaviour)m).enabled) m.ModifyMesh(vh);
            vh.GetUIVertexStream(mesh);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic graphic => GetComponent<Graphic>();
        protected virtual void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected virtual void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Draws a copy of the mesh behind it, moved by effectDistance and tinted with effectColor.</summary>
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
        public bool useGraphicAlpha = true;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            List<UIVertex> stream = new List<UIVertex>();
            vh.GetUIVertexStream(stream);
            List<UIVertex> result = new List<UIVertex>(stream.Count * 2);
            foreach (UIVertex v in stream)
            {
                UIVertex s = v;
                s.position += (Vector3)effectDistance;
                Color c = effectColor;
                if (useGraphicAlpha) c.a *= ((Color)v.color).a;
                s.color = c;
                result.Add(s);
            }
            result.AddRange(stream);
            vh.Clear();
            vh.AddUIVertexTriangleStream(result);
        }
    }
}
