using UnityEngine;

[RequireComponent(typeof(MeshRenderer))][RequireComponent(typeof(MeshFilter))]

public class CombineMeshScript : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
		// This includes this object's own MeshFilter, so its current mesh is merged before being
		// replaced.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		
		for (int i =0; i < meshFilters.Length; i++)
		{
			combine[i].mesh = meshFilters[i].sharedMesh;
			// Vertices are baked with each part's world matrix.
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
			// This also deactivates this object, which is turned back on below.
			meshFilters[i].gameObject.active = false;
		}
		
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		transform.gameObject.active = true;
		transform.localScale=new Vector3(1,1,1);
        // The collider uses the merged mesh so raycasts hit the combined shape.
        gameObject.GetComponent<MeshCollider>().sharedMesh = transform.GetComponent<MeshFilter>().mesh;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
