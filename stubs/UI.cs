// Stand-in for the Unity engine's UI (UnityEngine.UI) and its pointer events
// (UnityEngine.EventSystems). Nothing is drawn; a graphic's mesh is built into a VertexHelper
// that can be read back.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        internal bool dirty = true;

        /// <summary>The mesh built by the last rebuild.</summary>
        public VertexHelper vertexHelper { get; } = new VertexHelper();

        /// <summary>
        /// Every graphic here gives null, a RawImage with a texture too; Unity gives a white
        /// texture, or for a RawImage its own texture.
        /// </summary>
        public virtual Texture mainTexture => null;

        /// <summary>
        /// Only clears; Unity's base graphic also adds one colored quad over its rect.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }

        internal void Rebuild()
        {
            OnPopulateMesh(vertexHelper);
            dirty = false;
        }
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
        public float size;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }

    public class VertexHelper
    {
        public readonly List<UIVertex> vertices = new List<UIVertex>();
        public readonly List<int> indices = new List<int>();

        public void Clear()
        {
            vertices.Clear();
            indices.Clear();
        }

        public void AddVert(UIVertex v)
        {
            vertices.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.AddRange(new[] { idx0, idx1, idx2 });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
