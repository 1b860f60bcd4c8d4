using UnityEngine;

/// <summary>
/// One shared component of type T. Instance returns the one in the scene, or makes a GameObject
/// holding it that is kept across level loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			// A destroyed object compares equal to null, so a lost instance is looked up again.
			if(instance == null) {
				instance = FindObjectOfType(typeof(T)) as T;
				if(instance == null) {
					GameObject obj = new GameObject(typeof(T).Name);
					instance = obj.AddComponent<T>();
					DontDestroyOnLoad(obj);
				}
			}
			return instance;
		}
	}

	public static T Instantiate() {
		return Instance;
	}
}
