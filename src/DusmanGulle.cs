/*
 * Drives an enemy cannonball: it takes its attack power from a per-city table, checks its height
 * on each physics step, and explodes when it reaches the ground or touches an arrow. Both
 * explosion paths spawn the effect under the cikislar object, shake the scene, play the bomb
 * sound, remove the ball from the archer target list and destroy it.
 */
using UnityEngine;
using System.Collections;

public class DusmanGulle : MonoBehaviour
{
	public GameObject gullePatlama ;

	[HideInInspector]
	public float saldiriGucu;

	float gZ ;

	void Start ()
	{
		int sehirNO = OyunYoneticisi.Instance.hangiSehirYuklendi ;
		saldiriGucu = Setting.dusmanTopSalGucARR[sehirNO];
		gZ = 0 ;
		GetComponent<SphereCollider>().radius = 0.1f;
	}
	
	void FixedUpdate ()
	{

		gZ +=Time.deltaTime;

		if( transform.position.y < -30 )
		{
			Destroy( gameObject );
		}

		if( transform.position.y <0.1f )
		{
			Patla();
		}

		// Below a height of 2 the trigger radius grows from 0.1 to 3, so arrows near the ground
		// hit much more easily.
		if( transform.position.y < 2 )
		{
			GetComponent<SphereCollider>().radius = 3;
		}
	}
	
	void Patla ()
	{
		GameObject patlama01 = (GameObject)Instantiate( gullePatlama , transform.position , transform.rotation )as GameObject;
		patlama01.SetActive(true);
		patlama01.transform.parent = GameObject.FindGameObjectWithTag("cikislar").transform;
		OyunYoneticisi.Instance.Deprem();
		SesYoneticisi.Instance.SesBomba();
		OyunYoneticisi.Instance.okcuHedefListe.Remove(transform);
		Destroy(gameObject);
	}

	IEnumerator CarpanKureBuyut ()
	{
		yield return null;
	}
	
	void OnTriggerEnter (Collider carpan)
	{
		if (carpan.tag == "ok")
		{
			GameObject patlama01 = (GameObject)Instantiate( gullePatlama , transform.position , transform.rotation )as GameObject;
			patlama01.SetActive(true);
			patlama01.transform.parent = GameObject.FindGameObjectWithTag("cikislar").transform;
			OyunYoneticisi.Instance.okcuHedefListe.Remove(transform);
			OyunYoneticisi.Instance.Deprem();
			SesYoneticisi.Instance.SesBomba();
			Destroy(gameObject);
		}
	}
}
