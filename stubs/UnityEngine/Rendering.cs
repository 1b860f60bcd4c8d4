// Stand-in for the engine's meshes, renderers, materials and textures (UnityEngine is not on this
// machine). Nothing is drawn; meshes only hold geometry for MeshCollider.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		// Each instance's vertices are moved by its matrix; empty instances are skipped.
		public void CombineMeshes(CombineInstance[] combine) {
			List<Vector3> v = new List<Vector3>();
			List<int> t = new List<int>();
			foreach(CombineInstance c in combine) {
				if(c.mesh == null) continue;
				int offset = v.Count;
				foreach(Vector3 p in c.mesh.vertices) v.Add(c.transform.MultiplyPoint(p));
				foreach(int i in c.mesh.triangles) t.Add(i + offset);
			}
			vertices = v.ToArray();
			triangles = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }
}
