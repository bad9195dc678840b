/*
 * Moves its object left each physics step until it dies. Colliders tagged "ok" lower savunmaGucu
 * and the health bar ratio, and reaching zero plays "ol" and destroys the object after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UCAN_AI : MonoBehaviour {

	bool olduMu;
	
	public Transform UcanM;
	public Transform pelvisTR;
	public SaglikCubuguSCR SaglikCubugu;
	public int karakterDerece;
	public GameObject parKan;
	public float savunmaGucu;
	public float saldiriGucu;


	/// <summary>
	/// Starting savunmaGucu, used as the denominator of the health bar ratio.
	/// </summary>
	float savunmaGucuTam;
	float okSaldiriGucu;
	
	bool okCarpti;
	bool kusCikti;


	void Start()
	{
		SaglikCubugu.oran = 1.0f;
		okSaldiriGucu = Setting.okSaldiriGucu[0];
		savunmaGucuTam = savunmaGucu;
	}

	void OnTriggerEnter(Collider carpan)
	{
		if(carpan.tag == "ok" && !olduMu && !okCarpti)
		{
			// Blocks further hits for 0.3 seconds, so quickly repeated triggers count once.
			okCarpti = true;

			SesYoneticisi.Instance.SesOkVurdu();
			
			GameObject clone = Instantiate(parKan,parKan.transform.position,parKan.transform.rotation) as GameObject;
			clone.gameObject.SetActive(true);
			if (savunmaGucu >= 0)
			{
				savunmaGucu -=  okSaldiriGucu;
			}

			// Example: full 100 and okSaldiriGucu 30 give 70, 40, 10, then -20, so the ratio can
			// go below zero.
			SaglikCubugu.oran = savunmaGucu / savunmaGucuTam;
			StartCoroutine("OkBeklet");

			if (savunmaGucu <= 0)
			{
				StartCoroutine("OlumOyna");
			}
		}
	}
	IEnumerator OkBeklet()
	{
		
		yield return new WaitForSeconds(0.3f);
		okCarpti = false;
		StopCoroutine("OkBeklet");
	}
	IEnumerator OlumOyna()
	{
		SaglikCubugu.renderer.enabled = false;
		// Stops further trigger calls while the death animation plays.
		Destroy(collider);//collider kapat
		UcanM.animation.Play("ol");
		olduMu = true;
		OyunYoneticisi.Instance.okcuHedefListe.Remove(pelvisTR);
		yield return new WaitForSeconds(1f);
		StopCoroutine("OlumOyna");
		Destroy(gameObject);

	}
	void FixedUpdate()
	{		
		if (!olduMu)
		{
			transform.position = new Vector3(transform.position.x -0.05f , transform.position.y , transform.position.z);
		}
		if (transform.position.x < 2f )
		{
			OyunYoneticisi.Instance.okcuHedefListe.Remove(pelvisTR);
		}
		// kusCikti makes this report run once, since a live object keeps moving past -3.
		if (transform.position.x < -3f && !kusCikti)
		{
			OyunYoneticisi.Instance.DostKaleDurumHesapla (5, gameObject);
			OyunYoneticisi.Instance.okcuHedefListe.Remove(pelvisTR);
			kusCikti = true;
		}
		}
}
