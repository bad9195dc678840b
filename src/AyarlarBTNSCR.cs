using UnityEngine;

public class AyarlarBTNSCR : MonoBehaviour {

	public UISprite sesAcik;
	public UISprite sesKapali;
	public GameObject sesAna;
	public Transform sesBTN;
	public Transform homeBTN;
	public Transform altinBTN;
	public Transform playBTN;
	public UISprite playSPR;
	public UISprite pauseSPR;
	
	bool sesAcikMi;
	
	public bool butonlarAcikMi;
	
	/// <summary>
	/// The game starts running, so i starts odd and the first OyunuDurdurBaslat call makes it 2,
	/// which pauses.
	/// </summary>
	int i=1;
	// Use this for initialization
	void Start () {
		// Sound is on until the player turns it off; the saved value is written back so the checks
		// on closing the menu read it.
		sesAcikMi = PlayerPrefs.GetInt("sesAcikMi", 1) == 1;
		PlayerPrefs.SetInt("sesAcikMi", sesAcikMi ? 1 : 0);
		sesAcik.enabled = sesAcikMi;
		sesKapali.enabled = !sesAcikMi;
		GameObject.FindGameObjectWithTag("sesAna").audio.enabled = sesAcikMi;
	}
	
	void OnLevelWasLoaded(){
	}
	/// <summary>
	/// Toggling sound also closes the menu and resumes time, so the game never stays frozen after a
	/// sound change.
	/// </summary>
	void SesAcKapa(){
		if(sesAcikMi){
			sesAcikMi=false;
			PlayerPrefs.SetInt( "sesAcikMi",0);
			sesKapali.enabled=true;
			sesAcik.enabled=false;
			GameObject.FindGameObjectWithTag("sesAna").audio.enabled=false;
		}else{
			sesAcikMi=true;
			PlayerPrefs.SetInt( "sesAcikMi",1);
			sesKapali.enabled=false;
			sesAcik.enabled=true;
			GameObject.FindGameObjectWithTag("sesAna").audio.enabled=true;
			
		}	
		Time.timeScale=1;
		i=1;
		pauseSPR.enabled=true;
		playSPR.enabled=false;
		sesBTN.gameObject.SetActive(false);
		homeBTN.gameObject.SetActive(false);
		altinBTN.gameObject.SetActive(false);
		playBTN.gameObject.SetActive(false);
		butonlarAcikMi=false;
	}
	
	
	void ButonlariAcKapa(){
		
		if(!butonlarAcikMi){
			// Opening the menu resets i to 2 so the next pause toggle resumes the game.
			i=2;
			pauseSPR.enabled=false;
			playSPR.enabled=true;
			sesBTN.gameObject.SetActive(true);
			homeBTN.gameObject.SetActive(true);
			altinBTN.gameObject.SetActive(true);
			playBTN.gameObject.SetActive(true);
			butonlarAcikMi=true;
			// A timeScale of 0 freezes physics and WaitForSeconds coroutines until it is set back
			// to 1.
			Time.timeScale=0;
			GameObject.FindGameObjectWithTag("sesAna").audio.enabled=false;
		}else{
			
			sesBTN.gameObject.SetActive(false);
			homeBTN.gameObject.SetActive(false);
			altinBTN.gameObject.SetActive(false);
			playBTN.gameObject.SetActive(false);
			butonlarAcikMi=false;
			Time.timeScale=1;
			// The game runs again: i goes back to odd so the next pause toggle pauses.
			i=1;
			pauseSPR.enabled=true;
			playSPR.enabled=false;
			// Audio is re-enabled only if the saved preference says sound is on.
			if(PlayerPrefs.GetInt("sesAcikMi")==1){
				GameObject.FindGameObjectWithTag("sesAna").audio.enabled=true;
			}
		}
	}
	
	
	
	void OyunuDurdurBaslat(){
		i++;
		
		// Even counts pause and odd counts resume, so each call flips the state.
		if(i%2==0){
			pauseSPR.enabled=false;
			playSPR.enabled=true;
			Time.timeScale=0;
			GameObject.FindWithTag("sesAna").GetComponent<AudioSource>().enabled=false;
		}
		if(i%2==1){
			pauseSPR.enabled=true;
			playSPR.enabled=false;
			Time.timeScale=1;
			if(PlayerPrefs.GetInt("sesAcikMi")==0){
				GameObject.FindWithTag("sesAna").GetComponent<AudioSource>().enabled=false; 
			}else if(PlayerPrefs.GetInt("sesAcikMi")==1){
				GameObject.FindWithTag("sesAna").GetComponent<AudioSource>().enabled=true; 
			}
		}
	
	
	}
}
