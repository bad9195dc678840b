/*
 * Runs the city map screen. Start works out each city's status from saved progress in PlayerPrefs,
 * sets banners, labels and roads to match, and opens two paper halves. Update animates the halves
 * along curves. A city button either shows a level warning or closes the paper, and the scene in
 * nextScene loads when the close animation ends.
 */
using UnityEngine;


public class HaritaMenu : MonoBehaviour {
	public GameObject haritaObj;
	public GameObject loadingObj;
	
	public Animation uyariAnim;
	public UILabel uyariLabel;
	
	public Transform sagKagit;
	public Transform solKagit;
	
	bool kagitAcAnim;
	bool kagitKapaAnim;
	public AnimationCurve acilCurve;
	public AnimationCurve kapanCurve;
	
	int ilkSehirFethedildi;
	
	float kagitTime;
	float maxPos;
	string nextScene;
	
	public Animation [] sancakAnim;
	public UISprite[] sancaklar;
	
	public UILabel[] etiketler;
	public GameObject[] yollar;
	
	Localization Lang;
	public AudioClip uyariSound;
	public AudioClip kagitAcSound;
	public AudioClip kagitKapaSound;
	int sonFethedilenSehir;
	void Awake ()
	{
		// Resets the time scale so the Time.time-based paper animation runs at normal speed.
		Time.timeScale = 1f;
	}
	
	void Start () {
		float i = (float) Screen.width/ Screen.height;
		// Half the screen width in a UI 720 units high: a 16:9 screen gives 1.778 × 720 / 2 = 640.
		maxPos = 720 * i/2;
		
		if(Lang == null)
		{
			Lang = Localization.instance;
		}
		
		// Initialised before Uyari reads Setting.sehirKacLevel.
		Setting.Init();
		
		ilkSehirFethedildi = PlayerPrefs.GetInt("ilkSehirFethedildi");
		// With no city conquered yet, -1 leaves city 0 as the only open one.
		if(ilkSehirFethedildi < 1)
		{
			sonFethedilenSehir = -1;
		}
		else
		{
			sonFethedilenSehir = PlayerPrefs.GetInt("sonFethedilenSehir");
		}
		
		// Gives status 2 to each city up to the last conquered and 1 to the next one. For example,
		// sonFethedilenSehir 2 gives Sehir0-2 = 2 and Sehir3 = 1. Other cities keep their stored
		// value, or 0 if none was ever set.
		int acilan = sonFethedilenSehir + 1;
		for(int i2 = 0; i2 < acilan; i2++)
		PlayerPrefs.SetInt("Sehir" + i2 + "Durum" ,2);
		PlayerPrefs.SetInt("Sehir" + acilan + "Durum" ,1);

		for(int i3 = 0; i3 < sancaklar.Length; i3++) {
			// Status 0 shows a locked banner, 1 an animated one, and 2 and 3 their own sprites.
			if(PlayerPrefs.GetInt("Sehir"+i3+"Durum", 0) == 0)
			{
				sancaklar[i3].spriteName = "sancak_kilit";
				etiketler[i3].text = string.Empty; 
			}
			else if(PlayerPrefs.GetInt("Sehir" + i3 +"Durum",0) == 1)
			{
				sancaklar[i3].spriteName = "sancak_yardim";
				
				sancakAnim[i3].Play();
			}
			else if(PlayerPrefs.GetInt("Sehir" + i3+"Durum" ,0) == 2)
			sancaklar[i3].spriteName = "sancak_dost"; 
			else if(PlayerPrefs.GetInt("Sehir" + i3+"Durum" ,0) == 3)
			sancaklar[i3].spriteName = "sancak_dusman"; 
			
			if(PlayerPrefs.GetInt("Sehir" + i3+"Durum" ,0) > 0) 
			{
				etiketler[i3].text = Lang.Get("City" +i3);
				if(i3 > 0) 
				{
					// Road i3-1 is shown for each open city after the first.
					yollar[i3 - 1].SetActive(true);
				}
			}

		}
		
		// Sets all ten labels whatever their status, so etiketler must hold at least ten entries.
		for(int i4 = 0; i4 < 10; i4++)
		{
			etiketler[i4].text = Lang.Get("City" + i4);
		}
		
		// Both halves start closed at ±35, the same minimum Update clamps to; opening begins 0.1 s
		// later.
		sagKagit.localPosition = new Vector3(35, sagKagit.localPosition.y , sagKagit.localPosition.z);
		solKagit.localPosition = new Vector3(-35, solKagit.localPosition.y , solKagit.localPosition.z);
		Invoke("HaritaAc" , 0.1f);
	}
	
	void FixedUpdate () {
		// An active loadingObj stops the load from starting again while Escape is held.
		if( Input.GetKey(KeyCode.Escape) && !loadingObj.activeSelf)
		{
			loadingObj.SetActive(true);
        	Application.LoadLevelAsync("Menu");
		}
	}

	void Update () {
		if(kagitAcAnim)
		{
			Vector3 posR = sagKagit.localPosition;
			Vector3 posL = solKagit.localPosition;
			
			// The curve is sampled over the first second after kagitTime and scaled by maxPos; the
			// left half mirrors the right.
			posR.x = acilCurve.Evaluate(Time.time - kagitTime) * maxPos;
			if(posR.x < 35) posR.x = 35;
			posL.x = - posR.x;
			
			sagKagit.localPosition = posR;
			solKagit.localPosition = posL;
			
			if(Time.time - kagitTime >= 1)
			{
				kagitAcAnim = false;
			}
		}
		else if(kagitKapaAnim)
		{
			Vector3 posR = sagKagit.localPosition;
			Vector3 posL = solKagit.localPosition;
			
			posR.x = kapanCurve.Evaluate(Time.time - kagitTime) * maxPos;
			if(posR.x < 35) posR.x = 35;
			posL.x = - posR.x;
			
			sagKagit.localPosition = posR;
			solKagit.localPosition = posL;
			
			// The map is hidden and nextScene loaded only when closing ends, so nextScene must be
			// set before HaritaKapa is called.
			if(Time.time - kagitTime >= 1)
			{
				kagitKapaAnim = false;
				haritaObj.SetActive(false);
				loadingObj.SetActive(true);
				Application.LoadLevelAsync(nextScene);
			}
		}
	}
	
	void HaritaAc ()
	{
		kagitTime = Time.time;
		kagitAcAnim = true;
		SoundManager.PlayOneShot(kagitAcSound);
		
	}
	
	void HaritaKapa ()
	{
		kagitTime = Time.time;
		kagitKapaAnim = true;
		SoundManager.PlayOneShot(kagitKapaSound);
	}
	
	void Uyari (int sehirNo) {
		// %1 in the localized text is replaced with Setting.sehirKacLevel for that city.
		uyariLabel.text = Lang.Get("MapWarning").Replace("%1", Setting.sehirKacLevel[sehirNo].ToString());
		uyariAnim.Play("popupOpen");
		SoundManager.PlayOneShot(uyariSound);
	}
	
	public void UyariBtn () {
		uyariAnim.Play("popupClose");
	}
	
	public void MenuyeGit () {
		nextScene = "Menu";
		HaritaKapa();
	}
	
	/// <summary>
	/// Each SehirN opens scene sehirN when its saved status is above 0, and otherwise shows the
	/// warning.
	/// </summary>
	public void Sehir0 () {
		 if(PlayerPrefs.GetInt("Sehir0Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir0"; 
			HaritaKapa();
		 }
		 else
		 {
		 	Uyari(0);
		 }
		
	}
	
	public void Sehir1 () {
		if(PlayerPrefs.GetInt("Sehir1Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir1"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(1);
		 }
	}
	
	public void Sehir2 () {
		if(PlayerPrefs.GetInt("Sehir2Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir2"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(2);
		 }
		
	}
	
	public void Sehir3 () {
		if(PlayerPrefs.GetInt("Sehir3Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir3"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(3);
		 }
	}
	
	public void Sehir4 () {
		if(PlayerPrefs.GetInt("Sehir4Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir4"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(4);
		 }
	}
	
	public void Sehir5 () {
		if(PlayerPrefs.GetInt("Sehir5Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir5"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(5);
		 }
	}
	
	public void Sehir6 () {
		if(PlayerPrefs.GetInt("Sehir6Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir6"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(6);
		 }
	}
	
	public void Sehir7 () {
		if(PlayerPrefs.GetInt("Sehir7Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir7"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(7);
		 }
	}
	
	public void Sehir8 () {
		if(PlayerPrefs.GetInt("Sehir8Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir8"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(8);
		 }
	}
	
	public void Sehir9 () {
		if(PlayerPrefs.GetInt("Sehir9Durum",0) > 0) 	 
		 { 
		 	nextScene = "sehir9"; 
			HaritaKapa();
		 }
		else
		 {
		 	Uyari(9);
		 }
	}
}
