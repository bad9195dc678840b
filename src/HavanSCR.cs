/*
 * Drives a mortar. It shows the model for its HavanAcik level and, when Ates runs with a target
 * rotation, fires as many rockets as that level. Each rocket follows the firing animation, then a
 * 0.5 s gap, and is pushed forward with a force of 550 along the given rotation.
 */
using UnityEngine;
using System.Collections;

public class HavanSCR : MonoBehaviour {

	public GameObject gullePRF;
	public GameObject[] havanM = new GameObject[3];
	
	int havanDerece;
	
	private float silahXpos;
	private float carpan;
	
	private int eksiArti;
	// Use this for initialization
	void Start () {
		havanDerece= PlayerPrefs.GetInt("HavanAcik");
		// Level 0 shows no model and makes Ates fire nothing; levels 1 to 3 pick havanM entries 0
		// to 2.
		if(havanDerece>0){
			havanM[havanDerece-1].SetActive(true);
		}
	}
	
	public IEnumerator Ates(Quaternion havanHedefRot){
		int i=0;
		while(i<havanDerece){
			animation.Play("topAtisAnim");	
			yield return new WaitForSeconds(0.323f);
			
			silahXpos=OyunYoneticisi.Instance.silahXPos;
			carpan=(silahXpos-2)/16;
			carpan= Mathf.Abs(carpan-0.7f);
			
			SesYoneticisi.Instance.SesHavan();
			SesYoneticisi.Instance.SesRoketHava();
			// Each shot takes 0.323 s plus 0.5 s, so level 3 finishes after about 2.47 s.
			GameObject yeniHavan = Instantiate(gullePRF, new Vector3(transform.position.x-0.1f,transform.position.y+2f,transform.position.z+0.1f), havanHedefRot) as GameObject;
			yeniHavan.transform.parent = GameObject.FindGameObjectWithTag("cikislar").transform.parent;
			yeniHavan.rigidbody.isKinematic = false;
			yeniHavan.rigidbody.AddRelativeForce(Vector3.forward * 550);
			
			yield return new WaitForSeconds(0.5f);
			i++;
		}
		
	}
}
