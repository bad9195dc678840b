/*
 * Moves a mortar shell that spins with its forward speed. Once it drops below a height of 0.5 it
 * explodes a single time, shakes the scene, plays the bomb sound and destroys itself.
 */
using UnityEngine;

public class Havan : MonoBehaviour
{
	public GameObject havanPatlama;
	public Transform havan ;
	[HideInInspector]
	float gecenZaman;
	public float colEbat;

	bool patladi =false;
	int havanDerece;

	public int etkiAlani;
	void Start ()
	{
		// HavanAcik must be at least 1. Level 1 reads havanRadius[0], while a missing key reads as
		// 0, which gives index -1 and throws.
		havanDerece = PlayerPrefs.GetInt("HavanAcik");
		etkiAlani = Setting.havanRadius[havanDerece-1];
	}
	
	void FixedUpdate ()
	{

		if( transform.position.y < -30 )
		{
			Destroy( gameObject );
		}

		transform.Rotate(-rigidbody.velocity.z - 0.5f,0f,0f);
		gecenZaman += Time.deltaTime;


		if (transform.position.y < 0.5f && transform.tag == "havan" && patladi ==false)
		{
			patladi = true  ;
			GameObject patlama01 = (GameObject)Instantiate( havanPatlama , transform.position , transform.rotation )as GameObject;
			patlama01.SetActive(true);
			patlama01.transform.parent =GameObject.FindGameObjectWithTag("cikislar").transform.parent;

			OyunYoneticisi.Instance.Deprem();
			SesYoneticisi.Instance.SesBomba();
			this.GetComponent<SphereCollider>().radius = etkiAlani;
			Destroy(gameObject);

		}
	
	}

	void OnTriggerEnter( Collider carpan)
	{
	}
}
