/*
 * Runs the victory panel, with AltinSay as the entry coroutine. BaslangicDegerler picks the gold
 * and crystal reward and calls BuyukZafer, which credits the reward, records conquest progress in
 * PlayerPrefs and sets the title. AltinSay then animates the title, counts both rewards up on
 * their labels and shows one exit button. SahneyiTemizleYukle resets orders and restarts battle
 * state within the scene, while KarargahiYukle loads the menu.
 */
using UnityEngine;
using System.Collections;

public class PanelZaferSCR : MonoBehaviour
{
    #region degiskenler
    public UILabel altinLBL, kristalLBL, zaferLBL;
    bool buyukZaferBL;
    int sonFethedilenSehir,hangiSehirYuklendi;
    int sayilacakAltin, sayilacakKristal;
    public GameObject btnKarargah,btnSonraki;
    public GameObject panelGosterge,panelZafer,loadingObj;
    public UISprite zaferSPR;
    Localization Lang;
    int sehirDahaOnceAlindi;
    string zaferSTR;
    float lSgZ;
    #endregion
    #region unity
    void Awake()
    {
        // Lang is taken in Awake so it is ready before BuyukZafer calls Lang.Get.
        if (Lang == null)
        {
            Lang = Localization.instance;
        }
    }
    public IEnumerator AltinSay()
    {
        BaslangicDegerler();
        btnKarargah.SetActive(false);
        btnSonraki.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        panelGosterge.SetActive(false);
        float gecenZaman = 0;
        Vector3 altIlkDeg = altinLBL.transform.localScale;
        Vector3 krsIlkDeg = kristalLBL.transform.localScale;
        Vector3 zaferIlkDeg = zaferLBL.transform.localScale;
        // The tagged silinecekAskerTG holder is replaced by a fresh hidden capsule under cikislar.
        // YagmaciYoket parents its objects to this tag, so destroying the old holder destroys
        // those children with it.
        GameObject gO = GameObject.FindGameObjectWithTag("silinecekAskerTG");
        Destroy(gO);
        gO = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        gO.renderer.enabled = false;
        gO.tag = "silinecekAskerTG";
        gO.name = "_silinecekAsker";
        gO.transform.parent = GameObject.FindGameObjectWithTag("cikislar").transform;

        // Each pop lasts about 0.5 s, with gecenZaman * 2 feeding sIn a value that runs from 0 to
        // about 1.
        while (gecenZaman < 0.5f)
        {
            gecenZaman += Time.deltaTime;
            sIn(gecenZaman * 2, zaferIlkDeg, zaferLBL.transform);
            yield return null;
        }
        // Gold shows the last 51 values, from sayilacakAltin - 50 up to sayilacakAltin; each
        // WaitForSeconds lasts at least one frame, so the count takes 51 frames or more.
        for (int i = sayilacakAltin - 50; i < sayilacakAltin + 1; i++)
        {
            yield return new WaitForSeconds(0.001f);
            altinLBL.text = "+ "+i.ToString();
        }
        gecenZaman = 0;
        while (gecenZaman < 0.5f)
        {
            gecenZaman += Time.deltaTime;
            sIn(gecenZaman * 2, altIlkDeg, altinLBL.transform);
 
            yield return null;
        }
        // Crystals count up from 1, so a reward of 0 leaves the label at 0.
        for (int i = 1; i < sayilacakKristal + 1; i++)
        {
            yield return new WaitForSeconds(0.001f);
            kristalLBL.text ="+ "+i.ToString();
        }
        gecenZaman = 0;
        while (gecenZaman < 0.5f)
        {
            gecenZaman += Time.deltaTime;
            sIn(gecenZaman * 2, krsIlkDeg, kristalLBL.transform);
            yield return null;
        }
        // A big victory keeps only the headquarters button; otherwise the next button is shown and
        // moved to the centre slot.
        if (buyukZaferBL)
        {
            btnKarargah.SetActive(true);
        }
        else
        {
            btnSonraki.SetActive(true);
            btnSonraki.transform.localPosition = new Vector3( 0, -280,0);
        }
        SesYoneticisi.Instance.audio.Stop();
        yield return null;
        StopCoroutine("AltinSay");
    }
    #endregion
    #region Fonksiyonlar
    void BaslangicDegerler()
    {
        altinLBL.text = 0.ToString();
        kristalLBL.text = 0.ToString();
        buyukZaferBL = OyunYoneticisi.Instance.buyukZaferBL;
        hangiSehirYuklendi = OyunYoneticisi.Instance.hangiSehirYuklendi;
        // A missing key reads as 0, so the large city bonus is paid only on the first big victory
        // for each city index, after which the flag is set to 1.
        sehirDahaOnceAlindi = PlayerPrefs.GetInt("sehirDahaOnceAlindi"+hangiSehirYuklendi.ToString());
        if(sehirDahaOnceAlindi != 1 && buyukZaferBL)
        {
            sayilacakKristal = Setting.bonusBuyukKristal[hangiSehirYuklendi];
            sayilacakAltin = Setting.bonusBuyukAltin[hangiSehirYuklendi];
            PlayerPrefs.SetInt("sehirDahaOnceAlindi" + hangiSehirYuklendi.ToString(), 1);
        }
        else
        {
            sayilacakAltin = Setting.bonusAltin;
            sayilacakKristal = Setting.bonusKristal;
        }
        // This must run after sayilacakAltin and sayilacakKristal are set, because BuyukZafer
        // credits them.
        BuyukZafer();
    }
    void BuyukZafer()
    {
        sonFethedilenSehir = PlayerPrefs.GetInt("sonFethedilenSehir");
        hangiSehirYuklendi = OyunYoneticisi.Instance.hangiSehirYuklendi;
        Security.userCoin+=sayilacakAltin;
        Security.userCristal+=sayilacakKristal;
        if (buyukZaferBL)
        {
            btnKarargah.transform.localPosition = new Vector3(0, -280, 0);
            btnSonraki.SetActive(false);
            zaferSPR.spriteName = "victory"; 
            zaferSTR = "Bigvictory";
            // When ilkSehirFethedildi is -1, the last conquered city is treated as -1, so city 0
            // passes the > test and is stored; against a stored 0, city 0 would not be written.
            if (PlayerPrefs.GetInt("ilkSehirFethedildi") == -1)
            {
                sonFethedilenSehir = -1;
            }
            if (hangiSehirYuklendi > sonFethedilenSehir)
            {
                PlayerPrefs.SetInt("sonFethedilenSehir", hangiSehirYuklendi);
            }
            PlayerPrefs.SetInt("ilkSehirFethedildi", 1); 
        }
        else
        {
            zaferSPR.spriteName = "victoryK"; 
            zaferSTR = "Victory"; 
        }
        zaferLBL.text = Lang.Get(zaferSTR);
    }
    public void sIn(float s, Vector3 ilkDeg,Transform _tr)
    {
        // -4(s² - s) is 0 at s = 0 and s = 1 and peaks at 1 when s = 0.5, so at the midpoint each
        // axis is the starting scale plus 1.
        float sayi = (-4 * ((s * s) - s)) ;
        _tr.localScale = new Vector3(ilkDeg[0]+sayi, ilkDeg[1] +sayi, ilkDeg[2] +sayi);
    }
    public void SahneyiTemizleYukle()
    {
        StartCoroutine("panelZaferKapat");
      
    }
    /// <summary>
    /// Clears the three order counters and the defense line, then hides the panel and brings back
    /// the HUD. It restarts Siparis with the city's spawn interval, then restarts the music and the
    /// sword sound coroutine on the sound manager.
    /// </summary>
    IEnumerator panelZaferKapat()
    {
        Degiskenler.dost01Siparis = 0;
        Degiskenler.dost02Siparis = 0;
        Degiskenler.dost03Siparis = 0;
        OyunYoneticisi.Instance.savunmaHattiListe.Clear();
        panelZafer.animation.Play("popupClose");
        panelGosterge.SetActive(true);
        panelZafer.SetActive(false);
        OyunYoneticisi.Instance.LevelAltinKristalSPR();
        OyunYoneticisi.Instance.kalelerDursunBL = false;
        GameObject.FindGameObjectWithTag("zAna").GetComponent<Siparis>().SiparisBaslat();
        GameObject.FindGameObjectWithTag("zAna").GetComponent<Siparis>().dostAra = Setting.dostUrtSure[hangiSehirYuklendi];
        SesYoneticisi.Instance.SesAnaMuzik();
        SesYoneticisi.Instance.StartCoroutine("SesKilic");
        yield return null;
    }
    public void KarargahiYukle()
    {
        loadingObj.SetActive(true);
        Application.LoadLevelAsync("Menu");
    }
    #endregion
}
