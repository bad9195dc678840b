/*
 * Drives an enemy cannon. Each interval from dusmanTopUretimARR for the loaded city, it fires one
 * shell if dostListe has entries. The shot strength falls as those units' average x grows. Each
 * shell is added to okcuHedefListe, and when savunmaHattiListe holds more than two entries it is
 * moved to the front.
 */
using UnityEngine;
using System.Collections;

public class DusmanTopSCR : MonoBehaviour {

	private float dusmanUretimAra;
	public UILabel levelXLBL;
	public GameObject gullePRF;
	
	private float gZ;
	
	private int canDurumu;
	
	private float s;
	private float a;
	private float t;
	private float o;
	private float xD;
	private float atisCar;
	private float ucanUretimRandom;

	// Use this for initialization
	void Start () {
		dusmanUretimAra= Setting.dusmanTopUretimARR[OyunYoneticisi.Instance.hangiSehirYuklendi];
		StartCoroutine("CubukSeviye");
	}
	
	/// <summary>
	/// Passing false starts another loop even if one is running; passing true stops every run
	/// started by that name.
	/// </summary>
	public void AtisDursun(bool dur){
	
		if(dur){
			StopCoroutine("CubukSeviye");
		}else{
			StartCoroutine("CubukSeviye");
		}
	
	}
	
	IEnumerator CubukSeviye(){ 
		while(true){
			
			// The wait comes first, so no shot is fired right after Start.
			yield return new WaitForSeconds(dusmanUretimAra);
			AtesEt();
			
		}
	
	}
	
	void AtesEt(){
		int sd= OyunYoneticisi.Instance.dostListe.Count;
		if(sd>0){
			// Average x 10 gives 0.5; average 16 gives 0.2, which is raised to 0.3; an average of
			// 0 or less gives 1 or more.
			atisCar=1-xOrt()/20; // ( saldiran topla bulunan roketin isabet mesafesi ) aradaki mesafeyi bulmak icin mesafenin ortalamasi
			if(atisCar<0.3f){
				atisCar=0.3f;
			}
			StartCoroutine("Ates");
		}
	}
	
	public IEnumerator Ates(){
		while(true){
			animation.Play("topAtisAnim");	
			
			yield return new WaitForSeconds(0.323f);
			SesYoneticisi.Instance.SesHavan();
			
			GameObject yeniGulle = Instantiate(gullePRF, gullePRF.transform.position, gullePRF.transform.rotation) as GameObject;
			yeniGulle.transform.parent = GameObject.FindGameObjectWithTag("cikislar").transform.parent;
			yeniGulle.rigidbody.isKinematic = false;
			yeniGulle.renderer.enabled=true;
			
			// With atisCar 0.5, f1 is 0.0625 and the scale is 0.5625, giving a force of (-196.875,
			// 337.5, 0).
			float f1=(1-atisCar)/8;
			yeniGulle.rigidbody.AddForce(-350*(atisCar+f1),600*(atisCar+f1),0);
			yeniGulle.collider.enabled = true;
			
			// atilan gullenin transform bilgisi okcu robotlarin hedef listesine ekleniyor.
			OyunYoneticisi.Instance.okcuHedefListe.Add(yeniGulle.transform);
			
			// savunma hattinda 2 den fazla robot varsa. roketler ilk robotu hedefliyor
			if( OyunYoneticisi.Instance.savunmaHattiListe.Count>2){
				if(OyunYoneticisi.Instance.okcuHedefListe.Count==0){
					OyunYoneticisi.Instance.okcuHedefListe.Add(yeniGulle.transform);
				}
				// Remove then Insert at index 0 moves this shell to the front of the list.
				if(OyunYoneticisi.Instance.okcuHedefListe.Count>0){
					OyunYoneticisi.Instance.okcuHedefListe.Remove(yeniGulle.transform);
					OyunYoneticisi.Instance.okcuHedefListe.Insert(0, yeniGulle.transform);
				}
			} 
			
			// Stopping by name and then yielding ends this run after one shell, so the loop body
			// runs once per start.
			StopCoroutine("Ates");
			yield return null;
			
		}
	}
	
	/// <summary>
	/// Null entries add nothing but still count in the divisor: units at 4 and 8 plus one null give
	/// 12/3 = 4.
	/// </summary>
	float xOrt(){
		xD=0;
		
		int sd= OyunYoneticisi.Instance.dostListe.Count;
		for (int i = 0; i < sd ; i++) {
			if(OyunYoneticisi.Instance.dostListe[i]!=null){
				xD+=OyunYoneticisi.Instance.dostListe[i].transform.position.x;				
			}
		}
		xD=xD/sd;
		
		return xD;
		
	}
	
}
