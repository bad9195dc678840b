/*
 * Places and activates the buildings of a second layout on each Update, also in the editor through
 * ExecuteInEditMode, then marks the cloud children and up to two objects found by name as static.
 * Each call rewrites the same local positions, so moving these objects by hand or from other code
 * is undone on the next call. Any unassigned field throws in Update, and the remaining steps are
 * skipped for that call.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BinalariYayMenu : MonoBehaviour 
{
	
	public GameObject kale01 ;
	
	public GameObject kale02 ;
	
	public GameObject kale03 ;
	
	public GameObject kale04 ;
	
	public GameObject Havan01 ;
	
	public GameObject Havan02 ;
	
	public GameObject Havan03 ;
	
	public GameObject Balon01 ;
	
	public GameObject Balon02 ;
	
	public GameObject Balon03 ;
	
	public GameObject binaDon01 ;
	
	public GameObject binaDon02 ;
	
	public GameObject binaDon03 ;
	
	public GameObject binaIsin01PRF ;
	
	public GameObject binaIsin02PRF ;
	
	public GameObject binaIsin03PRF ;

	public GameObject Okcu01 ;

	public GameObject Okcu02 ;

	public GameObject Okcu03 ;

	public GameObject BulutlAna ;
	
	public GameObject kale01D;

	

	
	void Update () 
	{
		
		// The front row at z -15 runs from x -20 to 5. kale01 to kale04 face it at z 15, stepping
		// 10 towards negative x, from -5 to -35.
		Balon01.transform.localPosition = new Vector3(-20,0,-15);
		Balon02.transform.localPosition = new Vector3(-15,0,-15);
		Balon03.transform.localPosition = new Vector3(-10,0,-15);
		binaDon01.transform.localPosition = new Vector3(-5,0,-15);
		binaDon02.transform.localPosition = new Vector3(0,0,-15);
		binaDon03.transform.localPosition = new Vector3(5,0,-15); 
		kale01.transform.localPosition = new Vector3(-5,0,15);
		kale02.transform.localPosition = new Vector3(-15,0,15);
		kale03.transform.localPosition = new Vector3(-25,0,15);
		kale04.transform.localPosition = new Vector3(-35,0,15);
		// kale01D is centred on its parent and, unlike the other objects, is not activated here.
		kale01D.transform.localPosition = new Vector3(0,0,0);
		binaIsin01PRF.transform.localPosition = new Vector3(-20,0,-25);
		binaIsin02PRF.transform.localPosition = new Vector3(-10,0,-25);
		binaIsin03PRF.transform.localPosition = new Vector3(0,0,-25);
		Okcu01.transform.localPosition = new Vector3(-5,0,-15);
		Okcu02.transform.localPosition = new Vector3(-2,0,-15);
		Okcu03.transform.localPosition = new Vector3(0,0,-15);
		Havan01.transform.localPosition = new Vector3(10,0,-25);
		Havan02.transform.localPosition = new Vector3(15,0,-25);
		Havan03.transform.localPosition = new Vector3(20,0,-25);
		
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
		Okcu01.SetActive(true);
		Okcu02.SetActive(true);
		Okcu03.SetActive(true);
		Havan01.SetActive(true);
		Havan02.SetActive(true);
		Havan03.SetActive(true);
		Balon01.SetActive(true);
		Balon02.SetActive(true);
		Balon03.SetActive(true);
		
		int bulutSayisi = BulutlAna.transform.childCount;
		for (int i = 0 ; i < bulutSayisi ; i++ )
		{
			BulutlAna.transform.GetChild(i).gameObject.isStatic = true ;
		}
		
		// Each name is looked up on its own, and inactive objects are not found, so a missing one
		// leaves the other untouched.
		if (GameObject.Find("Object044")!=null)
		{
			GameObject.Find("Object044").isStatic = true;
		}
		
		if (GameObject.Find("Object045")!=null)
		{
			GameObject.Find("Object045").isStatic = true;
		}		

	}
}
