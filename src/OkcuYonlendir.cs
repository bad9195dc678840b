/*
 * Turns this object 0.1 degrees about z on each physics step.
 */
using UnityEngine;

public class OkcuYonlendir : MonoBehaviour {

	
	void Start () {
	
	}
	
	void FixedUpdate () {
		transform.Rotate(0,0,0.1f);
	}
}
