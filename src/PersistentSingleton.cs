/*
 * Singleton whose first registered instance keeps its whole root object alive across scene loads.
 */
using UnityEngine;

public class PersistentSingleton<Ty> : Singleton<Ty> where Ty : MonoBehaviour {

	protected override void Register() {

		// register the instance
		if (Instance == null)
		{
			DontDestroyOnLoad(transform.root.gameObject);
		}

		base.Register();
	}
}
