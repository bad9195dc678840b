/*
 * Carries isinlamaAna out from the gun's x over half of toplamSure. It eases along a parabola to a
 * distance of isinlamaDerece times 5, clamped at x 18, and then destroys it.
 */
using UnityEngine;

public class IsinlamaSCR : MonoBehaviour {

	public float toplamSure;
	public float hiz;
	public int kureCapi;
	
	public Transform buzKuresi;
	public GameObject isinlamaAna;
	
	private float gecenZaman2;
	private float oG;
	private float isinMesafe;
	private float silahXPos;
	
	void FixedUpdate () {
		AnaIslem();
	}
	
	void Start () {
		silahXPos= OyunYoneticisi.Instance.silahXPos;
		
		isinMesafe=OyunYoneticisi.Instance.isinlamaDerece*5;
		// The timers are reset and the object moved to the origin right after this call, so the
		// motion effectively starts at the next FixedUpdate.
		AnaIslem();
		
		gecenZaman2=0;
		oG=0;
		
		isinlamaAna.transform.position = new Vector3(0,0,0);
		
	}
	
	void AnaIslem(){
		if(oG<0.5f){
			gecenZaman2+=Time.deltaTime;
			// With isinlamaDerece 2 the distance is 10; at oG 0.25, s is 0.75, so the object sits
			// 7.5 past the gun.
			oG=gecenZaman2/toplamSure; // 0 dan 0.5 e kadar gider
			
	    	float s=sIn(oG); 
			isinlamaAna.transform.position = new Vector3(s*isinMesafe+silahXPos,0.2f,0);
			
			if( isinlamaAna.transform.position.x>18.0f){
				isinlamaAna.transform.position = new Vector3(18.0f,0.2f,0);
			}
			
		}else{
			Destroy(isinlamaAna);
		}
	}
	
	public float sIn(float s) {
    	float aa = (-4.0f) * s * (s - 1.0f);
    	return aa;	
	}
}
