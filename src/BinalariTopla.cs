/*
 * Runs in the editor as well as in play. On every Update it snaps each assigned building, castle,
 * gun and enemy castle object to a fixed local position. It then shows or hides all of them
 * together through gizle. It also marks each direct child of BulutlAna static, and clears the
 * static flag on the three Top objects and on an object named Object044 if one is found.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BinalariTopla : MonoBehaviour {
	
	public bool gizle;
	public GameObject binaDon01;
	public GameObject binaDon02;
	public GameObject binaDon03;
	
	public GameObject kale01;
	public GameObject kale02;
	public GameObject kale03;
	public GameObject kale04;
	
	public GameObject binaIsin01PRF;
	public GameObject binaIsin02PRF;
	public GameObject binaIsin03PRF;

	public GameObject binaOkcu01PRF;
	public GameObject binaOkcu02PRF;
	public GameObject binaOkcu03PRF;

	public GameObject Top01;
	public GameObject Top02;
	public GameObject Top03;
	public GameObject binaTopPRF;
	
	public GameObject DusmanKale01;
	public GameObject DusmanKale02;
	public GameObject DusmanKale03;
	public GameObject DusmanKale04;
	public GameObject DusmanKale05;


	public GameObject BulutlAna;
	// Update is called once per frame
	void Update () {
		
		
		// Positions are rewritten every frame, so moving these objects by hand in the editor does
		// not last; change the values here instead. Every field must be assigned, because a null
		// reference throws and the rest of the update is skipped.
		binaDon01.transform.localPosition= new Vector3(0,0,0);
		binaDon02.transform.localPosition= new Vector3(0,0,0);
		binaDon03.transform.localPosition= new Vector3(0,0,0);
		
		kale01.transform.localPosition= new Vector3(0,0,0);
		kale02.transform.localPosition= new Vector3(0,0,0);
		kale03.transform.localPosition= new Vector3(0,0,0);
		kale04.transform.localPosition= new Vector3(0,0,0);
		
		binaIsin01PRF.transform.localPosition= new Vector3(0,0,0);
		binaIsin02PRF.transform.localPosition= new Vector3(0,0,0);
		binaIsin03PRF.transform.localPosition= new Vector3(0,0,0);
		
		// The three okcu objects and binaTopPRF keep fixed offsets from their parents; all the
		// others go to their parent's origin.
		binaOkcu01PRF.transform.localPosition= new Vector3(0.0695304f,2.513092f,-0.1111663f);
		binaOkcu02PRF.transform.localPosition= new Vector3(-0.9080542f,3.575371f,-0.06301296f);
		binaOkcu03PRF.transform.localPosition= new Vector3(-1.802181f,4.775095f,-0.063013f);
		
		Top01.transform.localPosition= new Vector3(0,0,0);
		Top02.transform.localPosition= new Vector3(0,0,0);
		Top03.transform.localPosition= new Vector3(0,0,0);
		binaTopPRF.transform.localPosition= new Vector3(21,2,0);
		
		DusmanKale01.transform.localPosition= new Vector3(0,0,0);
		DusmanKale02.transform.localPosition= new Vector3(0,0,0);
		DusmanKale03.transform.localPosition= new Vector3(0,0,0);
		DusmanKale04.transform.localPosition= new Vector3(0,0,0);
		DusmanKale05.transform.localPosition= new Vector3(0,0,0);
		
		// Only direct children are visited; grandchildren keep their own static flag.
		int a= BulutlAna.transform.childCount;
		for(int i=0;i<a; i++){
			BulutlAna.transform.GetChild(i).gameObject.isStatic=true;
		}
		
		// GameObject.Find only returns active objects, so an inactive Object044 is skipped.
		if(GameObject.Find("Object044")!=null){
			GameObject.Find("Object044").isStatic=false; 
		}

		// A true gizle activates every object in the group and false deactivates them, in the same
		// frame the positions are set.
		binaDon01.SetActive(gizle);
		binaDon02.SetActive(gizle);
		binaDon03.SetActive(gizle);
		
		kale01.SetActive(gizle);
		kale02.SetActive(gizle);
		kale03.SetActive(gizle);
		kale04.SetActive(gizle);
		
		binaIsin01PRF.SetActive(gizle);
		binaIsin02PRF.SetActive(gizle);
		binaIsin03PRF.SetActive(gizle);
		
		binaOkcu01PRF.SetActive(gizle);
		binaOkcu02PRF.SetActive(gizle);
		binaOkcu03PRF.SetActive(gizle);
		
		Top01.SetActive(gizle);
		Top02.SetActive(gizle);
		Top03.SetActive(gizle);
		Top01.isStatic=false;
		Top02.isStatic=false;
		Top03.isStatic=false;
		binaTopPRF.SetActive(gizle);
		
		DusmanKale01.SetActive(gizle);
		DusmanKale02.SetActive(gizle);
		DusmanKale03.SetActive(gizle);
		DusmanKale04.SetActive(gizle);
		DusmanKale05.SetActive(gizle);

	}
}
