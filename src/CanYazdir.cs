/*
 * On trigger contact with a wall, enemies reaching duvarDusman damage the friendly castle, and
 * dusman-tagged ones passing okcuDuvariCikis leave the archer target list.
 */
using UnityEngine;

public class CanYazdir : MonoBehaviour {
	string duvarinAdi;
	void Start () {
		// The name is read once, so renaming the object later has no effect on which branch runs.
		duvarinAdi = gameObject.name;
	}
	void OnTriggerEnter( Collider carpan){
		if( carpan.tag == "dusman" && duvarinAdi == "duvarDusman" ||
			carpan.tag == "dusmanB" && duvarinAdi == "duvarDusman"){
			OyunYoneticisi.Instance.DostKaleDurumHesapla( (int)carpan.GetComponent<DU_AI>().saldiriGucu, carpan.gameObject );
		}
		
		if( carpan.tag == "dusman" && duvarinAdi == "okcuDuvariCikis"){
			OyunYoneticisi.Instance.okcuHedefListe.Remove(carpan.transform);
		}
	}
}
