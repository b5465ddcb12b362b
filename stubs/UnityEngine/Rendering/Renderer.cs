// Stand-in for UnityEngine.Renderer and its kinds (Unity engine): keep the values set; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _shared = new Material[0];
        private Material[] _instances;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        // Nothing is drawn, so no camera sees it.
        public bool isVisible => false;

        // A unit mesh at the object's position, scaled by the transform.
        public Bounds bounds => transform != null ? new Bounds(transform.position, transform.lossyScale) : new Bounds(Vector3.zero, Vector3.one);

        public Material sharedMaterial
        {
            get => _shared.Length > 0 ? _shared[0] : null;
            set
            {
                if (_shared.Length == 0) _shared = new Material[1];
                _shared[0] = value;
                _instances = null;
            }
        }

        // As in Unity, reading material(s) gives this renderer its own copies of the shared materials
        // (a blank one when there is none); setting them sets the shared ones.
        public Material material
        {
            get
            {
                if (_shared.Length == 0)
                    _shared = new Material[] { new Material((Shader)null) { name = "Default-Material" } };
                return Instances()[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get => (Material[])Instances().Clone();
            set
            {
                _shared = value != null ? (Material[])value.Clone() : new Material[0];
                _instances = null;
            }
        }

        private Material[] Instances()
        {
            if (_instances == null)
            {
                _instances = new Material[_shared.Length];
                for (int i = 0; i < _shared.Length; i++)
                    _instances[i] = _shared[i] != null ? new Material(_shared[i]) : null;
                _shared = (Material[])_instances.Clone();
            }
            return _instances;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;

        // Unity hands out an own copy on first read; here a new mesh is made when there is none.
        public Mesh mesh
        {
            get => _mesh ?? (_mesh = new Mesh());
            set => _mesh = value;
        }
    }
}
