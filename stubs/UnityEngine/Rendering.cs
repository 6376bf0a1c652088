// Stand-in for Unity's rendering types: they keep what is set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (var p in source._textures)
            {
                _textures[p.Key] = p.Value;
            }
        }

        public void SetTexture(string propertyName, Texture value) => _textures[propertyName] = value;

        public Texture GetTexture(string propertyName) => _textures.TryGetValue(propertyName, out Texture t) ? t : null;
    }

    public class Renderer : Component
    {
        private Material _material;
        private bool _instanced;

        public bool enabled = true;

        public Material sharedMaterial => _material;

        /// <summary>The renderer's own copy of its material, made at the first use.</summary>
        public Material material
        {
            get
            {
                if (!_instanced)
                {
                    _material = _material == null ? new Material() : new Material(_material) { name = _material.name + " (Instance)" };
                    _instanced = true;
                }
                return _material;
            }
            set
            {
                // The renderer makes its own copy of the given material at the next read.
                _material = value;
                _instanced = false;
            }
        }

        /// <summary>
        /// This is a box centred on the transform with its scale as its size, whatever is drawn;
        /// Unity's bounds enclose the rendered mesh in world space.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public new Bounds bounds
        {
            get
            {
                // Rotation and the sprite's pivot are ignored; Unity's box encloses the drawn
                // sprite in world space, turned with it.
                Vector3 s = transform.lossyScale;
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[2];

        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public bool useWorldSpace = true;

        public int positionCount
        {
            get => _positions.Length;
            set => System.Array.Resize(ref _positions, value);
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < _positions.Length)
            {
                _positions[index] = position;
            }
        }

        public void SetVertexCount(int count) => positionCount = count;

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }
}
