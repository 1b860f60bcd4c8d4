using UnityEngine;

/// <summary>
/// Fades the skinned mesh in from transparent over about 34 frames.
/// </summary>
public class TransparencyChanger : MonoBehaviour {

   public Material mat;
   private float r;
   private float g;
   private float b;
   private float a;
	// Use this for initialization
	void Start () {
	    mat = gameObject.GetComponent<SkinnedMeshRenderer>().material;
		r = mat.color.r;
		g = mat.color.g;
		b = mat.color.b;
		a = 0;
	}
	
	// Update is called once per frame
	void Update () {
	 // The step is per frame, so the fade is faster at higher frame rates; it stops at 1, after
	 // which the colour is no longer written.
	 if (a >= 1)
		 return;
	 a = Mathf.Min(a + 0.03f, 1);
	 mat.color = new Color(r,g,b ,a);
	}
}
