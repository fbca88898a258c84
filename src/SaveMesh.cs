/*
 * Writes meshes as Wavefront OBJ text. Each mesh becomes a group of world-space vertices, normals,
 * UVs and per-submesh faces. The static offsets carry index counts from one mesh to the next, so
 * faces in later groups point past earlier meshes' entries. Both file writers call Clear first, so
 * every file starts numbering at 1.
 */
using UnityEngine;
using System.IO;
using System.Globalization;
using System.Text;

public class SaveMesh : MonoBehaviour 
{
    static int vertexOffset = 0;
    static int normalOffset = 0;
    static int uvOffset = 0;

    public SaveMesh()
    { }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public static void MeshToFile(MeshFilter mf, string filename)
    {
        Clear();

        using (StreamWriter sw = new StreamWriter(filename))
        {
            sw.Write(MeshToString2(mf));
        }
    }

    static void Clear() 
    { 
        vertexOffset = 0; 
        normalOffset = 0; 
        uvOffset = 0; 
    }

    static void MeshesToFile(MeshFilter[] mf, string path)
    {
        Clear();

        using (StreamWriter sw = new StreamWriter(path))
        {
            // The material library name is built from the full output path plus ".mtl".
            sw.Write("mtllib ./" + path + ".mtl\n");

            for (int i = 0; i < mf.Length; i++)
            {
                sw.Write(MeshToString2(mf[i]));
            }
        }
    }

    static string MeshToString2(MeshFilter mf)
    {
        if (mf == null || mf.sharedMesh == null)
            return string.Empty;

		var mesh = mf.sharedMesh;

        // The object needs a Renderer with at least one material per submesh, because materials
        // are indexed by submesh number.
        var renderer = mf.gameObject.GetComponent<Renderer>();
        var sharedMaterials = renderer.sharedMaterials;

        StringBuilder sb = new StringBuilder();

        sb.Append("g ").Append(mf.name).Append("\n");

        //write vertex .obj的右手左手规则不同，需要做处理
        foreach (Vector3 v in mesh.vertices)
        {
            Vector3 v2 = mf.transform.TransformPoint(v);
            // InvariantCulture keeps "." as the decimal separator in every locale.
            sb.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}\n", -v2.x, v2.y, v2.z));
        }
        sb.Append("\n");

        //write normal
        foreach (Vector3 v in mesh.normals)
        {
            Vector3 v2=mf.transform.TransformDirection(v);
            sb.Append(string.Format(CultureInfo.InvariantCulture, "vn {0} {1} {2}\n", -v2.x, v2.y, v2.z));
        }
        sb.Append("\n");

        //write uv
		foreach (Vector2 v in mesh.uv)
        {
            sb.Append(string.Format(CultureInfo.InvariantCulture, "vt {0} {1}\n", v.x, v.y));
        }

        for (int material = 0; material < mesh.subMeshCount; material++)
        {
            sb.Append("\n");
            sb.Append("usemtl ").Append(sharedMaterials[material].name).Append("\n");
            sb.Append("usemap ").Append(sharedMaterials[material].name).Append("\n");

            int[] triangles = mesh.GetTriangles(material);
            for (int i = 0; i < triangles.Length; i += 3)
            {
                // OBJ indices are 1-based. Listing the second corner first swaps the winding to
                // match the mirrored x. For example, if the first mesh had 4 vertices, index 0 of
                // the next mesh is written as 5.
                sb.Append(string.Format("f {1}/{1}/{1} {0}/{0}/{0} {2}/{2}/{2}\n",
                    triangles[i] + 1 + vertexOffset,
                    triangles[i + 1] + 1 + normalOffset,
                    triangles[i + 2] + 1 + uvOffset));
            }
        }

        // Runs after all faces are written, so the offsets only affect the following meshes.
        vertexOffset += mesh.vertices.Length;
        normalOffset += mesh.normals.Length;
        uvOffset += mesh.uv.Length;

        return sb.ToString();
    }
}
