/*
 * Slowly spins the attached object about its vertical axis, turning it 0.03 degrees on every
 * physics step.
 */
using UnityEngine;

public class Bulutlar : MonoBehaviour {
	private const float minX = -25f;
	private const float maxX = 25f;
	
	private Transform[] clouds;
	private float[] moveSpeed;
	private float bgOffset;
	void FixedUpdate () {
		transform.Rotate(0f, -0.03f, 0f);
	}
}
