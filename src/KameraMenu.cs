/*
 * Moves the menu camera between fixed viewpoints. A click that hits an object with a known name
 * picks a stand point and a look point. Each frame the rig eases toward the stand point, while the
 * child camera turns toward the look point and sways with device tilt.
 */
using UnityEngine;
using System.Collections;

public class KameraMenu : MonoBehaviour {
	public Camera myCamera;
	public Transform camTransform;
	public Transform anaDur, anaBak, 
					 havanDur, havanBak,
					 isinlamaDur, isinlamaBak,
					 dondurucuDur, dondurucuBak,
					 kaleDur, kaleBak,
					 balonBak, balonDur;
	
	
	
	Transform _transform;
	Transform hedefDur;
	
	Vector3 yeniBak = new Vector3 ();
	Vector3 araBak = new Vector3 ();
	bool vardiMi = false;

	void Start () {
		_transform = transform;
		
		_transform.position = anaDur.position;
		_transform.LookAt(anaBak.position);
		hedefDur = anaDur;
		yeniBak = anaBak.position;

	}
	
	IEnumerator KameraGirisAnim () {
		transform.position = Vector3.Lerp(transform.position, hedefDur.position, Time.deltaTime);
		yield return null;
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = myCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit rayhit;
			// Only hits within 200 units count, and a name matching no case keeps the current
			// view.
			if(Physics.Raycast(ray,out rayhit, 200f)) {
				if(rayhit.transform.name == "Havan") {
					hedefDur = havanDur;
					yeniBak = havanBak.position;
				}
				if(rayhit.transform.name == "Cadir") {
					hedefDur = dondurucuDur;
					yeniBak = dondurucuBak.position;
				}
				if(rayhit.transform.name == "Kale") {
					hedefDur = kaleDur;
					yeniBak = kaleBak.position;
				}
				if(rayhit.transform.name == "Kizkulesi") {
					hedefDur = isinlamaDur;
					yeniBak = isinlamaBak.position;
				}
				if(rayhit.transform.name == "arka") {
					hedefDur = anaDur;
					yeniBak = anaBak.position;
				}
				if(rayhit.transform.name == "Balon") {
					hedefDur = balonDur;
					yeniBak = balonBak.position;
				}
			}
		}
		
		// Covers 6 × deltaTime of the remaining gap each frame, so the approach slows as it nears
		// the target.
		transform.position = Vector3.Lerp(transform.position, hedefDur.position, Time.deltaTime * 6);
		
		Quaternion rotation =new Quaternion();
	
		
		rotation = Quaternion.LookRotation(yeniBak - camTransform.position);
		
		
		camTransform.rotation = Quaternion.Slerp (camTransform.rotation, rotation, Time.deltaTime * 10);
		// Tilt shifts the camera's local x and y and keeps z; the Lerp smooths the sensor
		// readings.
		Vector3 pos = new Vector3 (Input.acceleration.x * -0.7f, Input.acceleration.y*-0.4f  , camTransform.localPosition.z);
		camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, pos,Time.deltaTime * 10);
		
	}
}
