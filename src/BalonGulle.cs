/*
 * Runs a falling shell. Its blast radius comes from the BalonAcik level, and it falls with a small
 * collider. Once it drops below y 0.5, it widens the collider, spawns an explosion effect under
 * the cikislar object, calls Deprem and the bomb sound, and then destroys itself.
 */
using UnityEngine;

public class BalonGulle : MonoBehaviour {

	public GameObject gullePatlama;
	[HideInInspector]
	public float saldiriGucu;
	[HideInInspector]
	public float etkiAlani;
	// Use this for initialization
	void Start () {
		int b =PlayerPrefs.GetInt("BalonAcik");
		// BalonAcik is read as 1-based, so level 1 reads entry 0 of balonGulleRadius.
		etkiAlani=Setting.balonGulleRadius[b-1];
		
		GetComponent<SphereCollider>().radius=0.1f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(transform.position.y<-30){
			Destroy(gameObject);
		}
		// Destroy is deferred to the end of the frame, so the effect, Deprem and sound below still
		// run in this step.
		if(transform.position.y<0.5f ){
			
			GetComponent<SphereCollider>().radius=3f;
			
			GameObject k1=Instantiate(gullePatlama, transform.position, transform.rotation) as GameObject;
			k1.SetActive(true);
			k1.transform.parent= GameObject.FindGameObjectWithTag("cikislar").transform;
			OyunYoneticisi.Instance.Deprem();
			SesYoneticisi.Instance.SesBomba();
			Destroy(gameObject);
		}	
		
	}
	
	void OnTriggerEnter(Collider carpan){
		if(carpan.name=="yokedici"){
		}
	}
	
	
	
}
