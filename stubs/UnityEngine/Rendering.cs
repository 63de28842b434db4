// Stand-in for UnityEngine's rendering classes (Texture, Texture2D, Material, Renderer, MeshRenderer, MeshFilter,
// Mesh, GUIText, Light): nothing is drawn; they keep what scripts set, and Mesh computes its bounds and normals.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        // Stand-in only: the image file bytes given to LoadImage.
        public byte[] imageData { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the bytes; the size is read from a PNG header, other images keep the size they had.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }
            imageData = data;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            return true;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        private Material sharedMaterialValue;

        public Material material
        {
            get { return sharedMaterialValue; }
            set { sharedMaterialValue = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        private Mesh sharedMeshValue;
        // The filter that made or was given the mesh as its own; a copied filter (whose copy of this field still
        // names the original) gets its own copy of the mesh on first use.
        [System.NonSerialized]
        private MeshFilter meshOwner;

        // As in the engine: the first read gives this filter its own copy of a shared mesh.
        public Mesh mesh
        {
            get
            {
                if (sharedMeshValue == null)
                {
                    sharedMeshValue = new Mesh();
                    meshOwner = this;
                }
                else if (!ReferenceEquals(meshOwner, this))
                {
                    sharedMeshValue = sharedMeshValue.Copy();
                    meshOwner = this;
                }
                return sharedMeshValue;
            }
            set
            {
                sharedMeshValue = value;
                meshOwner = this;
            }
        }

        public Mesh sharedMesh
        {
            get { return sharedMeshValue; }
            set
            {
                sharedMeshValue = value;
                meshOwner = null;
            }
        }
    }

    public class Mesh : Object
    {
        private Vector3[] verticesValue = new Vector3[0];
        private Vector3[] normalsValue = new Vector3[0];
        private Vector2[] uvValue = new Vector2[0];
        private Color[] colorsValue = new Color[0];
        private int[] trianglesValue = new int[0];

        // Stand-in for the engine's bounds: the box RecalculateBounds computes.
        public Vector3 boundsCenter;
        public Vector3 boundsSize;

        // The array properties hand out and take in copies, as the engine's do.
        public Vector3[] vertices
        {
            get { return (Vector3[])verticesValue.Clone(); }
            set { verticesValue = (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])normalsValue.Clone(); }
            set { normalsValue = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])uvValue.Clone(); }
            set { uvValue = (Vector2[])value.Clone(); }
        }

        public Color[] colors
        {
            get { return (Color[])colorsValue.Clone(); }
            set { colorsValue = (Color[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])trianglesValue.Clone(); }
            set { trianglesValue = (int[])value.Clone(); }
        }

        public void Clear()
        {
            verticesValue = new Vector3[0];
            normalsValue = new Vector3[0];
            uvValue = new Vector2[0];
            colorsValue = new Color[0];
            trianglesValue = new int[0];
        }

        // The axis-aligned box around the vertices.
        public void RecalculateBounds()
        {
            Vector3 min = verticesValue.Length > 0 ? verticesValue[0] : new Vector3(0f, 0f, 0f);
            Vector3 max = min;
            foreach (Vector3 v in verticesValue)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            boundsCenter = (min + max) * 0.5f;
            boundsSize = max - min;
        }

        // Each vertex gets the normalised sum of the face normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[verticesValue.Length];
            for (int i = 0; i + 2 < trianglesValue.Length; i += 3)
            {
                int a = trianglesValue[i];
                int b = trianglesValue[i + 1];
                int c = trianglesValue[i + 2];
                Vector3 face = Vector3.Cross(verticesValue[b] - verticesValue[a], verticesValue[c] - verticesValue[a]).normalized;
                sums[a] += face;
                sums[b] += face;
                sums[c] += face;
            }
            for (int i = 0; i < sums.Length; i++)
            {
                sums[i] = sums[i].normalized;
            }
            normalsValue = sums;
        }

        internal Mesh Copy()
        {
            Mesh copy = new Mesh();
            copy.name = name;
            copy.verticesValue = verticesValue;
            copy.normalsValue = normalsValue;
            copy.uvValue = uvValue;
            copy.colorsValue = colorsValue;
            copy.trianglesValue = trianglesValue;
            copy.boundsCenter = boundsCenter;
            copy.boundsSize = boundsSize;
            return copy;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Light : Behaviour
    {
    }
}
