/*
 * Switches the label to Turkish text when the system language is Turkish.
 */
using UnityEngine;

public class YenidenBaslat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Application.systemLanguage== SystemLanguage.Turkish){
			GetComponent<UILabel>().text= "Yeniden\nSAVAS";
		}
	}
}
