/*
 * Drives one friendly soldier. Start adds it to the shared OyunYoneticisi lists and claims a free
 * point on a 12-point defence line. Each physics step, YuruDur walks or turns it, DusmanaGit
 * closes on its target, and Savas trades damage once they are in contact. OnTriggerEnter pairs
 * enemies with soldiers, applies splash damage from enemy shells and passes a boss to all
 * defenders. OlumAnim runs once on death: it unpairs the enemy, frees the slot and removes the
 * soldier before destroying it.
 */
using UnityEngine;
using System.Collections;

public class DV_AI : MonoBehaviour {
	public Transform DusmanST;
	public float hiz;
	public int karakterDerece;
	
	private Vector3 savunmaNoktasi;
	private Vector3 dusmanCikisNoktasi;
	
	public Transform DostM;
	public SaglikCubuguSCR SaglikCubugu;

	public float savunmaGucu; //saglik
	public float saldiriGucu;
	private float savunmaGucuTam;
	
	private Transform _transform;

	public Transform dusmanB;
	public float mesafe;
	public bool olduMu;
	private bool savasBasladi;
	public int hangiSavunmaNoktasi;
	
	public bool bossGeldi;
	private int hangiSehirYuklendi;
	float dusmanTopSaldiriGucu;
	
	private bool doluMu;
	Vector3 bakisYonu;
	float vuslat;
	bool kilicKalkti;
	
	private void Start () {
		IlkDegerler();
		SavunmaHattiBelirle();
	}
	
	private void IlkDegerler () {
		// Full health, kept as the denominator of the health-bar ratio so the bar reads 1 at
		// spawn.
		savunmaGucuTam = savunmaGucu;
		
		savunmaGucuTam = savunmaGucu;
		
		SaglikCubugu.oran = 1;
		_transform = transform;
		
		OyunYoneticisi.Instance.dostListe.Add(transform);
		dusmanCikisNoktasi = new Vector3(20f ,0 , 0);
		
		hangiSehirYuklendi = OyunYoneticisi.Instance.hangiSehirYuklendi;
		// Shell damage depends on the loaded city, so hangiSehirYuklendi must be a valid index
		// into Setting.dusmanTopSalGucARR.
		dusmanTopSaldiriGucu = Setting.dusmanTopSalGucARR[hangiSehirYuklendi];
		
	}
	
	private void SavunmaHattiBelirle () {
		// Claims the lowest free slot; doluMu blocks later claims, so with slots 0 and 1 taken the
		// soldier gets 2. If all 12 are taken, doluMu stays false, savunmaNoktasi stays at the
		// origin and the soldier joins no defence list.
		for(int t = 0; t < 12; t++) {
			if(!OyunYoneticisi.Instance.savunmaHattiBL[t] && !doluMu) {
				savunmaNoktasi = OyunYoneticisi.Instance.savunmaHattiVT[t];
				OyunYoneticisi.Instance.savunmaHattiBL[t] = true;
				hangiSavunmaNoktasi = t;
				doluMu = true;
				bakisYonu = savunmaNoktasi;
				OyunYoneticisi.Instance.savunmaHattiListe.Add(_transform);
			}
		}
	}
	
	void FixedUpdate () {
		// YuruDur sets facing and movement, DusmanaGit may set savasBasladi, and Savas then acts
		// in the same step.
		YuruDur ();
		DusmanaGit();
		if(savasBasladi){
			Savas ();
		}
	}
	
	void YuruDur() {
	
		// After a boss is announced, every defender swaps its own target for the boss.
		if(bossGeldi && dusmanB != null){
			DusmanST = dusmanB;
		}

		if(DusmanST == null && !olduMu){
			vuslat = Vector3.Distance(_transform.position, savunmaNoktasi);
			
			// With no target, walks to the slot until within 0.1 units, then faces
			// dusmanCikisNoktasi.
			if(vuslat > 0.1f)
				bakisYonu = savunmaNoktasi;
			
			else
				bakisYonu = dusmanCikisNoktasi;
		}
		
		if(DusmanST != null&& !olduMu){
			vuslat = Vector3.Distance(_transform.position, DusmanST.position);
			bakisYonu = DusmanST.position;
		}

		if(DusmanST != null && vuslat >1f && !olduMu){
			transform.position = Vector3.MoveTowards(_transform.position, bakisYonu, hiz);
			DostM.animation.Play("yuru");
			// Walk speed falls with rank: karakterDerece 0 gives 1/1/2+0.5 = 1.0, and 3 gives
			// 1/4/2+0.5 = 0.625, tending toward 0.5.
			DostM.animation["yuru"].speed = (1.0f / (karakterDerece + 1) / 2) + 0.5f;
			
			// LookRotation of (own position minus target) points away from the target. Zeroing x
			// and z keeps the body upright, and subtracting 180 from the yaw turns it to face the
			// target; a Slerp of 0.2 per step eases the turn.
			Vector3 relativePos = Quaternion.LookRotation( _transform.position - bakisYonu).eulerAngles ;
			relativePos.x = 0;
			relativePos.z = 0;
			relativePos.y -=180;
			
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(relativePos), 0.2f);
		}
		

		if(DusmanST == null && vuslat > 0.1f && !olduMu){
			transform.position = Vector3.MoveTowards(_transform.position, bakisYonu, hiz);
			DostM.animation.Play("yuru");
			DostM.animation["yuru"].speed = (1.0f / (karakterDerece + 1) / 2) + 0.5f;
			
			Vector3 relativePos = Quaternion.LookRotation( _transform.position - bakisYonu).eulerAngles ;
			relativePos.x = 0;
			relativePos.z = 0;
			relativePos.y -=180;
			
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(relativePos), 0.2f);
		}
		
		if(vuslat < 0.1f && !olduMu){
			DostM.animation.Stop("yuru");
			Vector3 relativePos = Quaternion.LookRotation( _transform.position - bakisYonu).eulerAngles ;
			relativePos.x = 0;
			relativePos.z = 0;
			relativePos.y -=180;
			
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(relativePos), 0.2f);
			
		}
	}
	
	void HedefBak () {
		Vector3 ditPos;
		if(olduMu){ditPos = gameObject.transform.position;}
		if(DusmanST != null && !olduMu && DusmanST != null){ ditPos = DusmanST.transform.position; }else{ ditPos = savunmaNoktasi; }
		
		Vector3 relativePos = Quaternion.LookRotation( ditPos -transform.position).eulerAngles ;
		relativePos.x = 0;
		relativePos.z = 0;
		
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(relativePos), 0.2f);
	}
	
	void OnTriggerEnter(Collider carpan) {
		// Pairs only when both sides are free, so a regular enemy fights one soldier at a time.
		if(carpan.tag == "dusman" && carpan.GetComponent<DU_AI>().DostST == null && DusmanST == null) {
			carpan.GetComponent<DU_AI>().DostST = transform ;
			carpan.GetComponent<DU_AI>().savasBasladi = true;
			DusmanST = carpan.transform;
		}
		// A boss accepts a pairing even if it already has one, and every defender on
		// savunmaHattiListe is told about it.
		if(carpan.tag == "dusmanB" && DusmanST == null) {
			carpan.GetComponent<DU_AI>().DostST = transform ;
			carpan.GetComponent<DU_AI>().savasBasladi = true;
			DusmanST = carpan.transform;
			 
			for(int t = 0; t < OyunYoneticisi.Instance.savunmaHattiListe.Count; t++) {
				OyunYoneticisi.Instance.savunmaHattiListe[t].GetComponent<DV_AI>().bossGeldi = true; 
				OyunYoneticisi.Instance.savunmaHattiListe[t].GetComponent<DV_AI>().dusmanB = carpan.transform ;
			}
		}
		
		if(carpan.tag == "dusmanGulle"){
			Vector3 carpanPos = carpan.transform.position;
			
			// Splash factor is |1 - distance/8|: a shell 2 units away deals 0.75 of the city's
			// shell damage, and one 8 units away deals 0.
			float uzaklik = Vector3.Distance(transform.position, carpanPos)/8;
			uzaklik = Mathf.Abs(uzaklik);
			uzaklik = Mathf.Abs(1-uzaklik);
			
			float savunmaGucuAzalma = dusmanTopSaldiriGucu * uzaklik;
	
			StartCoroutine(DusmanGulleCarti(carpanPos, savunmaGucuAzalma));

		}

		// Clearing the target sends the soldier back to its slot on the next YuruDur.
		if(carpan.name == "isinlamaKuresi"){
			DusmanST = null;
		}
	}
	
	/// <summary>
	/// Health drops 0.3 s after the impact. olduMu is set before the coroutine starts, as in Savas,
	/// so death runs only once.
	/// </summary>
	IEnumerator DusmanGulleCarti (Vector3 carpanPos, float savunmaGucuAzalma) {
		yield return new WaitForSeconds(0.3f);
		savunmaGucu -= savunmaGucuAzalma;
	
		SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = savunmaGucu/savunmaGucuTam;
		if(savunmaGucu <= 0f && !olduMu) { olduMu = true; StartCoroutine("OlumAnim"); }
		yield return null;
	}
	
	float Mesafe (Vector3 ben, Vector3 sen) {
		float yariCap = 	Vector3.Distance(ben, sen);
		return yariCap;
	}
	
	void DusmanaGit () {
		// Adds an approach of hiz/30 per step on top of YuruDur's and starts the fight within 1
		// unit; savasBasladi is cleared only on death.
		if(DusmanST != null && Mesafe ( transform.position, DusmanST.transform.position) > 1f) {
			transform.position = Vector3.MoveTowards(transform.position, DusmanST.transform.position, hiz/30);
		}
		if(DusmanST != null && Mesafe ( transform.position, DusmanST.transform.position) < 1f) { 
			savasBasladi = true;
		}
	}
	
	void Savas () {
		// Against a regular enemy within 1.1 units, this soldier only loses health here, and only
		// after KiliciKaldir sets kilicKalkti 0.2 s in. saldiriGucu is a per-second rate scaled by
		// deltaTime.
		if(DusmanST != null && Mesafe ( transform.position, DusmanST.position) < 1.1f && !olduMu  && DusmanST.tag == "dusman"){
			DostM.animation.CrossFade("savas", 0.25f);
			StartCoroutine("KiliciKaldir");
			if(kilicKalkti && !DusmanST.GetComponent<DU_AI>().olduMu){savunmaGucu -= DusmanST.GetComponent<DU_AI>().saldiriGucu * Time.deltaTime;}
			SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = savunmaGucu/savunmaGucuTam;
		}else if (DusmanST != null && Mesafe ( transform.position, DusmanST.position) < 1.1f && !olduMu  && DusmanST.tag == "dusmanB"){
			DostM.animation.CrossFade("savas", 0.25f);
			StartCoroutine("KiliciKaldir");
			// Against a boss, both sides lose health each step unless the boss's donduMu flag is
			// set.
			if(!DusmanST.GetComponent<DU_AI>().donduMu){
				savunmaGucu -= DusmanST.GetComponent<DU_AI>().saldiriGucu * Time.deltaTime;
				DusmanST.GetComponent<DU_AI>().savunmaGucu -= saldiriGucu * Time.deltaTime;
			}
			 
			SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = savunmaGucu/savunmaGucuTam;
		}
		
		// The olduMu check makes OlumAnim start only once, even while health stays negative.
		if(savunmaGucu < 0 && !olduMu){ 
			olduMu = true;
			StartCoroutine("OlumAnim");
			savasBasladi = false;
		}
		
		if(DusmanST == null){kilicKalkti = false;}
	}
	
	IEnumerator KiliciKaldir () {
		yield return new WaitForSeconds(0.2f);
		kilicKalkti = true;
	}
	
	IEnumerator OlumAnim() {
		// Removing the collider stops trigger hits during the 1 s death animation.
		Destroy(collider);
		DostM.animation.Play ("ol");
		if(DusmanST != null){DusmanST.GetComponent<DU_AI>().DostST = null; }
		DusmanST=null;
		
		SesYoneticisi.Instance.sesKilicBL = false;
		
		// Sound tier by rank: 0-3 gives 1, 4-7 gives 2, 8 and above gives 3.
		int sesDerece = 1;
		if(karakterDerece > 3) sesDerece =2;
		if(karakterDerece > 7) sesDerece =3;
		SesYoneticisi.Instance.SesDostOlme(sesDerece);
		
		
		OyunYoneticisi.Instance.dostListe.Remove(transform);
		// Releases the slot so a new soldier can claim it; a soldier that found none frees none.
		if(doluMu) OyunYoneticisi.Instance.savunmaHattiBL[hangiSavunmaNoktasi] = false;
		OyunYoneticisi.Instance.savunmaHattiListe.Remove(_transform);
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
	
	IEnumerator DusmanGulleBeklet () {
		// Runs the death sequence after a random delay of 0 to 1 s.
		float bekle = Random.Range(0f,1f);
		yield return new WaitForSeconds(bekle);
		StartCoroutine("OlumAnim");
		StopCoroutine("DusmanGulleBeklet");
	}
	
	void YapayZeka () {

	}
}
