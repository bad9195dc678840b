/*
 * Reads the DondurucuAcik level and grows the freeze sphere to a scale of 5, 10 or 20 in about a
 * quarter second. It sizes the surrounding particles to 7, 17 or 27. It destroys buzAna after the
 * level's dondurucuSahneSuresi value plus 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class dondurucuKureSCR : MonoBehaviour {

	int beklemeSuresi;
	public Transform buzKuresi;
	public GameObject buzAna;
	public ParticleSystem cevrePar;
	
	int dondurucuDerece;
	float kureCapi;
	
	float silahXpos;
	// Use this for initialization
	void Start () {
		int d=PlayerPrefs.GetInt("DondurucuAcik");
		beklemeSuresi=Setting.dondurucuSahneSuresi[d-1];
		if(d==1){
			kureCapi=5;
		}
		if(d==2){
			kureCapi=10;
		}
		if(d==3){
			kureCapi=20;
		}
		cevrePar.startSize=(d*10)-3;
		
		StartCoroutine("AnaIslem");
		StartCoroutine("KureBuyume");
	}
	
	IEnumerator AnaIslem(){
		yield return new WaitForSeconds(beklemeSuresi);
		yield return new WaitForSeconds(0.2f);
		Destroy(buzAna);
	}
	
	float gecenZaman;
	
	IEnumerator KureBuyume(){
		while(gecenZaman<0.26f){
			gecenZaman+=Time.deltaTime;
			// Doubling time puts the parabola's peak at t 0.25 s; the loop stops just past 0.26,
			// where s is about 0.998.
			float s=sIn(gecenZaman*2);
			buzKuresi.transform.localScale= new Vector3(s*kureCapi,s*kureCapi,s*kureCapi); 
			yield return null;
		}
	}
	
	public float sIn(float s) {
    	float aa = (-4.0f) * s * (s - 1.0f);
    	return aa;	
	}
	
	
}
