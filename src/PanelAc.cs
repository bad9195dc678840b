/*
 * Handles leaving a level. Start stores the current level name, and each exit path loads another
 * level, then removes Cikislar, SesAna, SahneAna and this component. The panel methods first save
 * Security.userCoin under mevcutAltin, and two of them also set hangiPanelAcik to altin.
 */
using UnityEngine;

public class PanelAc : MonoBehaviour
{
	public GameObject Cikislar;
	public GameObject SesAna;
	public GameObject SahneAna;
	bool durduMu;
	void Start ()
	{
		PlayerPrefs.SetString("secilenSahne", Application.loadedLevelName);
	}
	
	void Update ()
	{
		// The Q key leaves for Harita without writing anything to PlayerPrefs.
		if(Input.GetKey(KeyCode.Q))
		{
			Application.LoadLevel("Harita");
			DestroyImmediate(Cikislar);
			Destroy(SesAna);
			DestroyImmediate(SahneAna);
			DestroyImmediate (this);
			return;
		}
	}

	/// <summary>
	/// Saves gold and flags the gold panel, then loads the headquarters, where the gold shop is.
	/// </summary>
	void AltinPaneliAc()
	{
		PlayerPrefs.SetInt("mevcutAltin",Security.userCoin);
		PlayerPrefs.SetString("hangiPanelAcik","altin");
		Application.LoadLevel("Menu");

		DestroyImmediate(Cikislar);
		Destroy(SesAna);
		DestroyImmediate(SahneAna);
		DestroyImmediate (this);
	}

	void SahneyiYenidenYukle()
	{
		PlayerPrefs.SetInt("mevcutAltin",Security.userCoin);
		// Reads back the name saved in Start so the current level restarts, and timeScale is reset
		// to 1 so a paused game runs again.
		string sahneAdi = PlayerPrefs.GetString("secilenSahne");
		Application.LoadLevel(sahneAdi);

		DestroyImmediate(Cikislar);
		Destroy(SesAna);
		DestroyImmediate(SahneAna);
		DestroyImmediate (this);
		Time.timeScale = 1;
	}

	void AnaPanelAc()
	{
		PlayerPrefs.SetInt("mevcutAltin",Security.userCoin);
		Application.LoadLevel("Harita");
		DestroyImmediate(Cikislar);
		Destroy(SesAna);
		DestroyImmediate(SahneAna);
		DestroyImmediate (this);
	}

	void HaritaYukleAltinAc()
	{
		PlayerPrefs.SetInt("mevcutAltin",Security.userCoin);
		PlayerPrefs.SetString("hangiPanelAcik","altin");

		Application.LoadLevel("Harita");
		DestroyImmediate(Cikislar);
		Destroy(SesAna);
		DestroyImmediate(SahneAna);
		DestroyImmediate (this);
	}
}
