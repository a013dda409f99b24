/*
 * Keeps the first instance alive across scene loads and destroys later duplicates.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	public static GameObject obj;

	// Use this for initialization
	void Start () {
		if(obj == null){
			obj = gameObject;
			DontDestroyOnLoad(this.gameObject);
		}else{
			Destroy (this.gameObject);
		}

	}
	
}
