/*
 * Flies the camera between preset viewpoints. Start places it at anaDur looking at anaBak. A click
 * that hits an object named Havan, Cadir, Kale, Kizkulesi, Balon or arka picks a new stand point
 * and look target, and each Update eases position and rotation towards them. Clicks that hit
 * nothing, or hit any other name, leave the current target in place.
 */
using UnityEngine;
using System.Collections;

public class KameraLerp : MonoBehaviour
{
	public Camera _camera ;
	public Transform anaDur;
	public Transform anaBak ;
	public Transform havanDur ;
	public Transform havanBak;
	public Transform kizKulesiDur ;
	public Transform kizKulesiBak;
	public Transform cadirDur ;
	public Transform cadirBak;
	public Transform kaleDur ;
	public Transform kaleBak ;
	public Transform balonBak;
	public Transform balonDur;
	Transform _transform;
	Transform hedefDur;
	Vector3 yeniBak ;
	Vector3 araBak ;
	bool vardiMi;
	void Start ()
	{
		_transform= transform;
		_transform.position = anaDur.position;
		_transform.LookAt(anaBak.position);
		hedefDur = anaDur;
		yeniBak = anaBak.position;
	}

	IEnumerator KameraGirisAnim ()
	{
		transform.position = Vector3.Lerp(transform.position, hedefDur.position,Time.deltaTime);
		yield return null;

	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit ;
			
			if(Physics.Raycast( ray, out hit , 200))
			{
				Debug.DrawLine(ray.origin,hit.point);
				Debug.Log(hit.transform.name);

				
				if (hit.transform.name == "Havan")
				{
					hedefDur = havanDur;
					yeniBak = havanBak.position;
				}
				if (hit.transform.name == "Cadir")
				{
					hedefDur = cadirDur;
					yeniBak = cadirBak.position;

				}
				if (hit.transform.name == "Kale")
				{
					hedefDur = kaleDur;
					yeniBak = kaleBak.position;
				}
				if (hit.transform.name == "Kizkulesi")
				{
					hedefDur = kizKulesiDur;
					yeniBak = kizKulesiBak.position;

				}
				if (hit.transform.name == "arka")
				{
					hedefDur = anaDur;
					yeniBak = anaBak.position;

				}
				if (hit.transform.name == "Balon")
				{
					hedefDur = balonDur;
					yeniBak = balonBak.position;
				}
			}
		}
		// The factor is deltaTime times 3, so at 60 frames per second each frame covers 5 percent
		// of the remaining distance. The motion slows as it nears the target and never overshoots.
		transform.position = Vector3.Lerp(transform.position, hedefDur.position , Time.deltaTime*3f);
		Quaternion rotasyonHedef = Quaternion.LookRotation(yeniBak-transform.position);
		transform.rotation = Quaternion.Slerp(	transform.rotation, rotasyonHedef,Time.deltaTime*3f);
	}
}
