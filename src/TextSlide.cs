using UnityEngine;

/// <summary>
/// Floating message: SetText writes the text, places the object at the pointer through the camera
/// tagged UICamera and tweens it 30 units upward, and DestroySelf removes it.
/// </summary>
public class TextSlide : MonoBehaviour {

	public UILabel textLbl;
	public TweenPosition tweener;
	// Use this for initialization
	void Start () {
	
	}
	
	public void SetText(string text)
	{
		textLbl.text = text;
		Camera cam_ref = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 newPos = cam_ref.ScreenToWorldPoint(Input.mousePosition);
		transform.position = newPos;
		// The local position is read after the world position is set, so the tween starts where
		// the pointer was.
		tweener.from = transform.localPosition;
		tweener.to = transform.localPosition + new Vector3(0,30,0);
		tweener.enabled = true;
	} 
	public void DestroySelf()
	{
		Destroy(gameObject);
	}

}
