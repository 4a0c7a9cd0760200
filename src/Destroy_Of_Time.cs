/*
 * Destroys its game object once the number of seconds set in the inspector has passed.
 */
using UnityEngine;

public class Destroy_Of_Time : MonoBehaviour {
	public float time;
	void Start () {
		Destroy (this.transform.gameObject, time);		
	}
}
