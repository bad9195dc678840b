/*
 * MonoBehaviour holding one private integer; both of its methods have empty bodies.
 */
using UnityEngine;

public class SaglikCubuguKaleSCR : MonoBehaviour {

    int dostKaleMevcutDurum;


    void Start ()
    {
	
	}

    public void KaleMevcutDurumHesapla()
    {

    }
}
