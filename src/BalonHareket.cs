/*
 * Moves a balloon rightward by hiz each physics step along a dipping arc. Once it passes a point 2
 * units left of the gun's x, it starts releasing shells, one every 0.5 s, as many as the BalonAcik
 * level. It is destroyed past x 30.
 */
using UnityEngine;
using System.Collections;

public class BalonHareket : MonoBehaviour {

	public float hiz;
	public GameObject gullePRF;
	public bool gulleAtti;
	
	private float z;
	
	public float silahXPos;
	private int balonAcik;
	private int a;
	// Use this for initialization
	void Start () {
		silahXPos= OyunYoneticisi.Instance.silahXPos-2;
		
		balonAcik = PlayerPrefs.GetInt("BalonAcik");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// gulleAtti is set at the start of GulleUret, so the release starts only once per balloon.
		if(!gulleAtti){
			if(transform.position.x>=silahXPos){
				StartCoroutine("GulleUret");
			}
		}
		
		transform.Translate(hiz,0,0);
		
		if(transform.position.x<=0){
			// Traced heights: at x -4, z is 0 and y is 6.5; at x 10, z is 0.5 and y is 4.5; at x
			// 24, z is 1 and y is back at 6.5.
			z=Mathf.Abs(transform.position.x+4)/28;
		}
		if(transform.position.x>0){
			z=(transform.position.x+4)/28;
		}
		
		float s= sIn(z); 
		transform.position = new Vector3(transform.position.x, 6.5f-s*2,transform.position.z);
		
		if(transform.position.x>30){
			Destroy(gameObject);
		}

	}
	
	 public IEnumerator GulleUret(){
		gulleAtti=true;
		while(a<balonAcik){
			GameObject yeniGulle = Instantiate(gullePRF, gullePRF.transform.position, gullePRF.transform.rotation) as GameObject;
			yeniGulle.transform.parent = transform;
			yeniGulle.SetActive(true);
			yeniGulle.rigidbody.isKinematic = false;
			yeniGulle.GetComponent<SphereCollider>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			a++;
		}
		StopCoroutine("GulleUret");
	}
	
	/// <summary>
	/// Parabola 4s(1-s): it is 0 at s 0 and s 1 and peaks at 1 when s is 0.5.
	/// </summary>
	float sIn(float s) {
    	float aa = (-4.0f) * s * (s - 1.0f);
    	return aa;	
	}
}
