// Stand-in for UnityEngine's rendering types (no Unity here): meshes, renderers, materials, textures, lights, cameras, animator; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        /// <summary>
        /// These are plain array fields, so a read hands back the mesh's own array and writing into
        /// it changes the mesh, unlike Unity, whose vertices, normals and uv getters return copies.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        List<int[]> subMeshes = new List<int[]>();

        public int subMeshCount
        {
            get { return subMeshes.Count; }
            set
            {
                while (subMeshes.Count < value) subMeshes.Add(new int[0]);
                subMeshes.RemoveRange(value, subMeshes.Count - value);
            }
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] t in subMeshes) all.AddRange(t);
                return all.ToArray();
            }
            set { subMeshes = new List<int[]> { (int[])value.Clone() }; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])subMeshes[submesh].Clone();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Reading mesh gives the shared mesh itself, unlike Unity, where reading MeshFilter.mesh
        /// makes and keeps a private copy of a shared mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];

        Material Own(int i)
        {
            if (mats[i] != null && mats[i].owner != this)
            {
                mats = (Material[])mats.Clone();
                mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)", owner = this };
            }
            return mats[i];
        }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set
            {
                mats = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1];
                mats[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return mats.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        internal Renderer owner;
        public Shader shader;
        public Color color = Color.white;
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture t;
            textures.TryGetValue(name, out t);
            return t;
        }
    }

    public class Shader : Object
    {
        static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// An unknown name creates and caches a new shader here, so the result is never null,
        /// unlike Unity, which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Cubemap : Texture
    {
        public TextureFormat format;

        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            width = height = size;
            this.format = format;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Projector : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public bool RenderToCubemap(Cubemap cubemap)
        {
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Animator : Behaviour
    {
        string state;

        /// <summary>
        /// The state switches at once and transitionDuration is ignored, unlike Unity, which blends
        /// over that time before the new state is reported.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
