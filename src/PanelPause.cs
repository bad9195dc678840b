/*
 * Handles the in-battle pause panel. Start caches the audio source, three tagged scene objects and
 * the saved volumes, and PausePaneliBTN acts on the clicked button's name. Pause freezes time and
 * mutes sesAna, while continue restores time, the panels and the volume. The two exit buttons
 * start an async scene load and destroy the tagged objects.
 */
using UnityEngine;


public class PanelPause : MonoBehaviour
{
    public GameObject panelGosterge;
    public GameObject panelPause;
    public GameObject loadingObj;
    /// <summary>
    /// These fields are static, so their values are shared by every instance.
    /// </summary>
    [HideInInspector]public static AudioSource myAudio;
    [HideInInspector] public static float soundsVolume = 0.75f;
    [HideInInspector] public static float musicVolume = 0.75f;
    GameObject zAna,sesAna,cikislar;

#region Start
void Start()
    {
        myAudio = audio;
        zAna = GameObject.FindGameObjectWithTag("zAna");
        sesAna = GameObject.FindGameObjectWithTag("sesAna");
        cikislar = GameObject.FindGameObjectWithTag("cikislar");
        // The saved volumes default to 0.7 and replace the 0.75 initializers once Start runs.
        soundsVolume = PlayerPrefs.GetFloat("SoundVolume", 0.7f);
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.7f);
    }
#endregion
#region Pause
    public void PausePaneliBTN(GameObject hangiBTN)
    {
        if (hangiBTN.name == "BtnPause")
        {
            Time.timeScale = 0;
            panelGosterge.SetActive(false);
            panelPause.SetActive(true);
            sesAna.audio.mute = true;
        }
        else if(hangiBTN.name == "BtnDevam")
        {
            Time.timeScale = 1;
            panelGosterge.SetActive(true);
            panelPause.SetActive(false);
            sesAna.audio.mute = false;
            sesAna.audio.volume = soundsVolume;
            OyunYoneticisi.Instance.LevelAltinKristalSPR();
        }
        else if(hangiBTN.name == "BtnKarargah")
        {
            // The time scale is restored before loading, because Time.timeScale is global and a
            // scene loaded while it is 0 would stay frozen.
            Time.timeScale = 1;
            panelGosterge.SetActive(false);
            loadingObj.SetActive(true);
            Application.LoadLevelAsync("Menu");
            Destroy(cikislar);
            Destroy(sesAna);
            Destroy(zAna);
        }
        else if (hangiBTN.name == "BtnHarita")
        {
            Time.timeScale = 1;
            panelGosterge.SetActive(false);
            loadingObj.SetActive(true);
            Application.LoadLevelAsync("Harita");
            Destroy(cikislar);
            Destroy(sesAna);
            Destroy(zAna); 
        }
    }
    #endregion
   
    
}
