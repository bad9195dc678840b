/*
 * Lays out a fixed set of scene objects on each Update, also in the editor through
 * ExecuteInEditMode: each assigned object gets a hard-coded local position, all of them are
 * switched on, and the cloud children, an object found by name and the three Top objects are
 * marked static. The steps run in a fixed order with no checks, so an unassigned field throws a
 * NullReferenceException and skips every later step for that call. The result does not depend on
 * any earlier state, because each call writes the same values again.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BinalariYay : MonoBehaviour 
{
	
	public GameObject binaDon01 ;
	
	public GameObject binaDon02 ;
	
	public GameObject binaDon03 ;
	
	public GameObject kale01 ;
	
	public GameObject kale02 ;
	
	public GameObject kale03 ;
	
	public GameObject kale04 ;
	
	public GameObject binaIsin01PRF ;
	
	public GameObject binaIsin02PRF ;
	
	public GameObject binaIsin03PRF ;
	
	public GameObject binaOkcu01PRF ;
	
	public GameObject binaOkcu02PRF ;
	
	public GameObject binaOkcu03PRF ;

	public GameObject Top01 ;

	public GameObject Top02 ;

	public GameObject Top03 ;

	public GameObject binaTopPRF ;
	
	public GameObject DusmanKale01 ;

	public GameObject DusmanKale02 ;

	public GameObject DusmanKale03 ;

	public GameObject DusmanKale04 ;

	public GameObject DusmanKale05 ;

	public GameObject BulutlAna ;




	

	
	/// <summary>
	/// Rows sit at local z -30 and z -40. kale01 to kale04 step 10 along x, from -50 to -20, while
	/// the three binaDon objects and the three Top objects step 5, from -10 to 0.
	/// </summary>
	void Update () 
	{
		binaDon01.transform.localPosition = new Vector3(-10,0,-30);
		binaDon02.transform.localPosition = new Vector3(-5,0,-30);
		binaDon03.transform.localPosition = new Vector3(0,0,-30);
		kale01.transform.localPosition = new Vector3(-50,0,-30);
		kale02.transform.localPosition = new Vector3(-40,0,-30);
		kale03.transform.localPosition = new Vector3(-30,0,-30);
		kale04.transform.localPosition = new Vector3(-20,0,-30);
		binaIsin01PRF.transform.localPosition = new Vector3(10,0,-40);
		binaIsin02PRF.transform.localPosition = new Vector3(20,0,-40);
		binaIsin03PRF.transform.localPosition = new Vector3(30,0,-40);
		binaOkcu01PRF.transform.localPosition = new Vector3(-80,0,-30);
		binaOkcu02PRF.transform.localPosition = new Vector3(-70,0,-30);
		binaOkcu03PRF.transform.localPosition = new Vector3(-60,0,-30);
		binaOkcu03PRF.transform.localPosition = new Vector3(-60,0,-30);
		Top01.transform.localPosition = new Vector3(-10,0,-40);
		Top02.transform.localPosition = new Vector3(-5,0,-40);
		Top03.transform.localPosition = new Vector3(0,0,-40);
		binaTopPRF.transform.localPosition = new Vector3(0,0,-30);
		DusmanKale01.transform.localPosition = new Vector3(20,0,-30);
		DusmanKale02.transform.localPosition = new Vector3(30,0,-30);
		DusmanKale03.transform.localPosition = new Vector3(40,0,-30);
		DusmanKale04.transform.localPosition = new Vector3(50,0,-30);
		DusmanKale05.transform.localPosition = new Vector3(60,0,-30);
		
		// Only direct children of BulutlAna are marked; deeper descendants keep their own flag.
		int bulutSayisi = BulutlAna.transform.childCount;
		for (int i = 0 ; i < bulutSayisi ; i++ )
		{
			BulutlAna.transform.GetChild(i).gameObject.isStatic = true ;
		}
		
		// GameObject.Find returns only active objects, so an inactive object with this name is
		// skipped.
		if (GameObject.Find("Object044")!=null)
		{
			GameObject.Find("Object044").isStatic = true;
		}
		
		binaDon01.SetActive(true);
		binaDon02.SetActive(true);
		binaDon03.SetActive(true);
		kale01.SetActive(true);
		kale02.SetActive(true);
		kale03.SetActive(true);
		kale04.SetActive(true);
		binaIsin01PRF.SetActive(true);
		binaIsin02PRF.SetActive(true);
		binaIsin03PRF.SetActive(true);
		binaOkcu01PRF.SetActive(true);
		binaOkcu02PRF.SetActive(true);
		binaOkcu03PRF.SetActive(true);
		Top01.SetActive(true);
		Top02.SetActive(true);
		Top03.SetActive(true);
		binaTopPRF.SetActive(true);
		DusmanKale01.SetActive(true);
		DusmanKale02.SetActive(true);
		DusmanKale03.SetActive(true);
		DusmanKale04.SetActive(true);
		DusmanKale05.SetActive(true);
		// Top01 to Top03 are the only listed objects whose own static flag is set here.
		Top01.isStatic = true ;
		Top02.isStatic = true ;
		Top03.isStatic = true ;
	}
}
