// Stand-in for the engine's Camera and Screen (UnityEngine is not on this machine). A camera looks
// along its transform's +z with +y up; its scale is ignored, as in the engine.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main {
			get {
				foreach(Camera c in Engine.Live<Camera>())
					if(c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		// Half the view's height and width at distance 1 (perspective) or in all (orthographic).
		void HalfExtents(out float hw, out float hh) {
			hh = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			hw = hh * Screen.width / Screen.height;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hw, hh;
			HalfExtents(out hw, out hh);
			float k = orthographic ? 1f : v.z;
			return new Vector3((v.x / (hw * k) + 1f) * 0.5f * Screen.width, (v.y / (hh * k) + 1f) * 0.5f * Screen.height, v.z);
		}

		// Screen x, y and, in z, the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float hw, hh;
			HalfExtents(out hw, out hh);
			float k = orthographic ? 1f : position.z;
			Vector3 v = new Vector3((position.x / Screen.width * 2f - 1f) * hw * k, (position.y / Screen.height * 2f - 1f) * hh * k, position.z);
			return transform.position + transform.rotation * v;
		}

		// The ray starts on the near plane.
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
