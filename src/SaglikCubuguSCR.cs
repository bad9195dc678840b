/*
 * Each fixed step, slides the bar's texture according to oran and turns the bar toward the main
 * camera.
 */
using UnityEngine;

public class SaglikCubuguSCR : MonoBehaviour {

    [HideInInspector]
    public  float oran = 1f;
	void FixedUpdate () {
	    // oran 1 gives offset 0 and oran 0.4 gives 0.3. The LookAt is skipped when Camera.main is
	    // null, which happens when no camera is tagged MainCamera.
	    gameObject.renderer.material.mainTextureOffset = new Vector2((1-oran)/2, 0);
        if (Camera.main != null)
        transform.LookAt(Camera.main.transform);
	}
}
