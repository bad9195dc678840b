/*
 * Copies the inspector coin total into the shared Degiskenler state at startup, sets the health
 * target to 20 and current health to 0, and shows Security.userCoin in the coin label.
 */
using UnityEngine;

public class AnaScr : MonoBehaviour {

	public UILabel altinLBL;
	public GameObject Cikislar;
	public GameObject SesAna; 
	public GameObject SahneAna;
	public int ToplamAltin;
	
	float xKay;
	public GameObject bulutObj;
	
	public UISlider topYukUIS;
	public Transform Top01;
	
	
	// Use this for initialization
	void Start () {
		IlkDegerler();
	}
	
	void FixedUpdate () {
		TopYukseklik();
	}


	// Update is called once per frame
	void Update () {
	}
	
	void IlkDegerler(){
		Degiskenler.toplamAltin=ToplamAltin;
		Degiskenler.hedefCan =20;
		Degiskenler.mevcutCan=0;
		// The custom format groups thousands and keeps at least two digits, so 12345 shows as
		// 12,345 and 5 as 05.
		altinLBL.text=string.Format("{0:0,0}", Security.userCoin);
	}

	void BulutKaydir(){
		xKay=xKay+Time.deltaTime/500;
	}
	
	void TopYukseklik(){
	}
}
