/*
 * Runs one battle scene. Awake registers the component as the shared instance, maps the loaded
 * scene name "sehirN" to a city index, and wipes and reseeds stored progress on the first run.
 * Start reads Setting and PlayerPrefs to choose button icons, the commander rank, the castle and
 * weapon buildings and the HUD text, then plays the intro camera animation. The public castle
 * methods lower the friendly or enemy health value, and whichever reaches zero calls OyunBitti.
 * OyunBitti refreshes the HUD, restores both castles, stops orders on the Siparis component, shows
 * the win or loss panel and clears the shared lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OyunYoneticisi : MonoBehaviour {

    /// <summary>
    /// Holds the one active component. Awake fills it unless another component is already stored.
    /// </summary>
    static OyunYoneticisi instance = null;

    /// <summary>
    /// Returns the stored component, or adds a new one on a fresh GameObject when none has been
    /// stored yet.
    /// </summary>
    public static OyunYoneticisi Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("OyunYoneticisiI").AddComponent<OyunYoneticisi>();
            }
            return instance;
        }
    }

    public UILabel altinLBLKosede, cristalLBL, levelLBL, komutanRutbeLBL, sehirLBL;

    public UISprite dosKalSagSPR, dusKalSagSPR;
    public UISprite levelSPR;
    /// <summary>
    /// LevelBelirle sets slots 0 and 1 for each city and copies them into slots 2 and 3.
    /// </summary>
    public UISprite[] dostButonIkonSPR = new UISprite[4];
    public UISprite balonSPR, dondurucuSPR, isinlamaSPR, havanSPR;
    /// <summary>
    /// Indexed by rutbeINT, one portrait for each of the ten entries in komutanRutbeEN.
    /// </summary>
    public UISprite[] komutanFoto = new UISprite[10];

    public Transform dostCikisNoktasi, dusmanCikisNoktasi, ucanCikisNoktasi, balonCikisNoktasi, cilCilAltin, okYaySldAna;

    public GameObject dusmanTopGO;
    public GameObject savunmaBTN, balonBTN, isinBTN, dondurBTN, havanBTN;
    public GameObject panelYenilgi, panelZafer, panelGosterge;


    public GameObject[] parmaklar = new GameObject[4];
    /// <summary>
    /// The arrays are indexed in different ways. binaDostKale uses dostKaleDerece directly,
    /// binaDusmanKale uses 0–4 from the city pair, and binaIsinlama and binaDondurucu use their
    /// level minus one. The first okcuDerece entries of binaOkcu are enabled.
    /// </summary>
    public GameObject[] binaDusmanKale = new GameObject[5], binaDostKale = new GameObject[4], binaOkcu = new GameObject[3], binaDondurucu = new GameObject[3], binaIsinlama = new GameObject[3];

    public GameObject altinPRF, loadingObj;

    public UIAnchor solUstGUI, sagUstGUI;

    /// <summary>
    /// OyunBitti clears all four lists when a battle ends. DusmanKaleDurumHesapla removes a unit
    /// from dostListe before destroying it, so the list never keeps a destroyed transform.
    /// </summary>
    public List<Transform> okcuHedefListe = new List<Transform>();
    public List<Transform> dostListe = new List<Transform>();
    public List<Transform> duSavunmaHattiListe = new List<Transform>();
    public List<Transform> savunmaHattiListe = new List<Transform>();

    /// <summary>
    /// SavunmaHatti fills each of these with 12 entries. Each bool starts false, one flag per slot
    /// position.
    /// </summary>
    public bool[] savunmaHattiBL;
    public Vector3[] savunmaHattiVT;
    public bool[] duSavunmaHattiBL;
    public Vector3[] duSavunmaHattiVT;

    public bool dondurucuSahnede, isinlamaSahnede;
    public bool bizimTarafta, okcuAtesEtsin;

    public int dusmanKarCarpan, dostOlmeHizi, dusmanOlmeHizi, okUcanOldurmeHizi, havanOldurmeHizi, gulleOldurmeHizi, oluDusmanEderi, oluUcanEderi, DengeUretimAra;
    public float yurumeHizi;

    public int hangiLevel;
    /// <summary>
    /// Countdown that OkAtesi lowers by frame time.
    /// </summary>
    public float okgZ, okAtesiSure;
    public bool okAtesiGorun, okAtesiBL;
    public int okSaldiriGucu;
    public float okAtesiSaldiriGucu, havanSaldiriGucu;

    /// <summary>
    /// Each TamRakam holds the starting health and each MevcutDurum the current one. Their ratio
    /// drives the health bar fill.
    /// </summary>
    public int levelTamRakam, levelMevcutDurum, dostKaleTamRakam, dostKaleMevcutDurum, dusmanKaleTamRakam, dusmanKaleMevcutDurum, dondurucuSahneSuresi;
    public int balonUretimSure, dondurucuUretimSure, havanUretimSure, isinlamaUretimSure;

    public Animation cameraAnim;

    [HideInInspector] public int dostKaleDerece, dusmanKaleDerece, isinlamaDerece;
    /// <summary>
    /// rutbeINT indexes both komutanRutbeEN and komutanFoto, so it must stay within 0–9.
    /// </summary>
    int dondurucuDerece, havanDerece, balonDerece, okcuDerece, rutbeINT;
    /// <summary>
    /// mevcutLevel counts levels won in this scene. sehirKacLevel is the city's total, taken from
    /// Setting.
    /// </summary>
    [HideInInspector] public int mevcutLevel, sehirKacLevel;
    [HideInInspector] public bool buyukZaferBL;
    public int hangiSehirYuklendi;

    /// <summary>
    /// Passed through Lang.Get as localization keys, not shown directly.
    /// </summary>
    string[] komutanRutbeEN = { "Private", "Sergeant", "Lieutenant", "Captain", "Major", "Lt.Colonel", "Colonel", "Br.General", "Major-general", "General" };
    /// <summary>
    /// Eleven icon names. LevelBelirle picks two of them for each city.
    /// </summary>
    string[] dostButonIkonSTR = { "dost1", "dost2", "dost3", "dost4", "dost6", "dost5", "dost7", "dost8", "dost10", "dost9", "dost11" };
    string[] sehirSTR = { "City0", "City1", "City2", "City3", "City4", "City5", "City6", "City7", "City8", "City9" };

    Localization Lang;

    public float silahXPos;

    /// <summary>
    /// Called at the end of Awake. The level bar stays at 0 until LevelAltinKristalSPR runs in
    /// Start.
    /// </summary>
    void IlkDegerler()
    {
        Setting.Init();
        okSaldiriGucu = 5;
        okAtesiSaldiriGucu = 30;
        okAtesiSure = 5;
        dondurucuSahneSuresi = 10;
        levelSPR.fillAmount = 0;

        cristalLBL.text = Security.userCristal.ToString();

    }

    /// <summary>
    /// Builds two grids of 12 slot points. The friendly grid has rows at x 3 and x 2, and the enemy
    /// grid has rows at x 17 and x 18. Each row has six z values from -1.5 to 1.5.
    /// </summary>
    void SavunmaHatti()
    {
        savunmaHattiVT = new Vector3[12];
        savunmaHattiBL = new bool[12];

        savunmaHattiVT[0] = new Vector3(3, 0, 0.5f);
        savunmaHattiVT[1] = new Vector3(3, 0, -0.5f);
        savunmaHattiVT[2] = new Vector3(3, 0, -1);
        savunmaHattiVT[3] = new Vector3(3, 0, 1);
        savunmaHattiVT[4] = new Vector3(3, 0, 1.5f);
        savunmaHattiVT[5] = new Vector3(3, 0, -1.5f);
        savunmaHattiVT[6] = new Vector3(2, 0, 0.5f);
        savunmaHattiVT[7] = new Vector3(2, 0, -0.5f);
        savunmaHattiVT[8] = new Vector3(2, 0, 1);
        savunmaHattiVT[9] = new Vector3(2, 0, -1);
        savunmaHattiVT[10] = new Vector3(2, 0, 1.5f);
        savunmaHattiVT[11] = new Vector3(2, 0, -1.5f);

        duSavunmaHattiVT = new Vector3[12];
        duSavunmaHattiBL = new bool[12];

        duSavunmaHattiVT[0] = new Vector3(17f, 0, 0.5f);
        duSavunmaHattiVT[1] = new Vector3(17f, 0, -0.5f);
        duSavunmaHattiVT[2] = new Vector3(17f, 0, -1);
        duSavunmaHattiVT[3] = new Vector3(17f, 0, 1);
        duSavunmaHattiVT[4] = new Vector3(17f, 0, 1.5f);
        duSavunmaHattiVT[5] = new Vector3(17f, 0, -1.5f);
        duSavunmaHattiVT[6] = new Vector3(18, 0, 0.5f);
        duSavunmaHattiVT[7] = new Vector3(18, 0, -0.5f);
        duSavunmaHattiVT[8] = new Vector3(18, 0, 1);
        duSavunmaHattiVT[9] = new Vector3(18, 0, -1);
        duSavunmaHattiVT[10] = new Vector3(18, 0, 1.5f);
        duSavunmaHattiVT[11] = new Vector3(18, 0, -1.5f);
    }


    void Awake()
    {
        // Time.timeScale persists across scene loads, and MBBirSaniyeSonra sets it to 0. The scene
        // therefore restores normal speed before anything else runs.
        Time.timeScale = 1;

        if (!Setting.isInit)
        {
            Setting.Init();
        }

        // A second copy destroys its own GameObject immediately, so only the first component stays
        // registered.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            instance = this;
        }

        if (Lang == null)
        {
            Lang = Localization.instance;
        }


        // If the scene name matches none of "sehir0"–"sehir9", hangiSehirYuklendi keeps its
        // inspector value.
        if (Application.loadedLevelName == "sehir0")
        {
            hangiSehirYuklendi = 0;
        }
        else if (Application.loadedLevelName == "sehir1")
        {
            hangiSehirYuklendi = 1;
        }
        else if (Application.loadedLevelName == "sehir2")
        {
            hangiSehirYuklendi = 2;
        }
        else if (Application.loadedLevelName == "sehir3")
        {
            hangiSehirYuklendi = 3;
        }
        else if (Application.loadedLevelName == "sehir4")
        {
            hangiSehirYuklendi = 4;
        }
        else if (Application.loadedLevelName == "sehir5")
        {
            hangiSehirYuklendi = 5;
        }
        else if (Application.loadedLevelName == "sehir6")
        {
            hangiSehirYuklendi = 6;
        }
        else if (Application.loadedLevelName == "sehir7")
        {
            hangiSehirYuklendi = 7;
        }
        else if (Application.loadedLevelName == "sehir8")
        {
            hangiSehirYuklendi = 8;
        }
        else if (Application.loadedLevelName == "sehir9")
        {
            hangiSehirYuklendi = 9;
        }



        // GetInt returns 0 for a missing key, so a fresh install takes the reset branch. The flag
        // is written after AyarlariSifirlaINV because that call deletes every key, including this
        // one.
        int kacinciVurus = PlayerPrefs.GetInt("ilkVurus");

        if (kacinciVurus != 1)
        {
            AyarlariSifirlaINV();
            PlayerPrefs.SetInt("ilkVurus", 1);
        }

        IlkDegerler();
    }

    void Start()
    {

        if (!Setting.isInit)
        {
            Setting.Init();
        }

        // LevelBelirle must run before LevelAltinKristalSPR, because it sets rutbeINT, which that
        // method uses as an index.
        LevelBelirle();
        SavunmaHatti();
        SilahlariAc();
        LevelAltinKristalSPR();

        // The finger tutorial runs only in the first city.
        if (Application.loadedLevelName == "sehir0")
        {
            StartCoroutine("ParmakHareketi");
        }

        KameraGirisAnim();
    }

    public void TimeScale()
    {
        Time.timeScale = 1;
    }

    void LevelBelirle()
    {

        // Both castles start with the same health, taken per city from
        // Setting.sehirdeKaleBaslangicDurum.
        dostKaleMevcutDurum = Setting.sehirdeKaleBaslangicDurum[hangiSehirYuklendi];
        dostKaleTamRakam = dostKaleMevcutDurum;

        dusmanKaleMevcutDurum = Setting.sehirdeKaleBaslangicDurum[hangiSehirYuklendi];
        dusmanKaleTamRakam = dusmanKaleMevcutDurum;

        // Picks two of the eleven icons for each city, with slot 0 and slot 1 advancing in
        // alternate cities. For example, city 3 uses indices 4 and 3, which gives "dost6" and
        // "dost4".
        if (hangiSehirYuklendi == 0)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[0];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[1];
        }
        else if (hangiSehirYuklendi == 1)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[2];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[1];
        }
        else if (hangiSehirYuklendi == 2)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[2];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[3];
        }
        else if (hangiSehirYuklendi == 3)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[4];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[3];
        }
        else if (hangiSehirYuklendi == 4)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[4];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[5];
        }
        else if (hangiSehirYuklendi == 5)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[6];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[5];
        }
        else if (hangiSehirYuklendi == 6)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[6];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[7];
        }
        else if (hangiSehirYuklendi == 7)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[8];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[7];
        }
        else if (hangiSehirYuklendi == 8)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[8];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[9];
        }
        else if (hangiSehirYuklendi == 9)
        {
            dostButonIkonSPR[0].spriteName = dostButonIkonSTR[10];
            dostButonIkonSPR[1].spriteName = dostButonIkonSTR[9];
        }

        // The stored rank is raised to the current city index whenever the index is higher, and
        // then read back. After a reset, the -1 marker makes any city, including 0, become the
        // stored rank. For example, stored 2 in city 5 becomes 5, while stored 5 in city 2 stays
        // 5.
        rutbeINT = PlayerPrefs.GetInt("rutbeINT");

        if (PlayerPrefs.GetInt("ilkSehirFethedildi") == -1)
        {
            rutbeINT = -1;
        }

        if (hangiSehirYuklendi > rutbeINT)
        {
            PlayerPrefs.SetInt("rutbeINT", hangiSehirYuklendi);
        }

        rutbeINT = PlayerPrefs.GetInt("rutbeINT");

        // The second pair of buttons mirrors the first pair's icons.
        dostButonIkonSPR[2].spriteName = dostButonIkonSPR[0].spriteName;
        dostButonIkonSPR[3].spriteName = dostButonIkonSPR[1].spriteName;
        komutanFoto[rutbeINT].enabled = true;

        komutanRutbeLBL.text = Lang.Get(komutanRutbeEN[rutbeINT].ToString());

        // The enemy cannon object appears only when the city's production value is positive.
        if (Setting.dusmanTopUretimARR[hangiSehirYuklendi] > 0)
        {
            dusmanTopGO.SetActive(true);
        }

        sehirLBL.text = Lang.Get("City") + ": " + Lang.Get(sehirSTR[hangiSehirYuklendi]);
    }

    /// <summary>
    /// Fills the level bar with won levels divided by the city total, so 2 of 5 gives 0.4. The
    /// "{0:0,0}" format pads to two digits and groups thousands: 5 shows as "05", and 100000 shows
    /// with a group separator after "100".
    /// </summary>
    public void LevelAltinKristalSPR()
    {
        sehirKacLevel = Setting.sehirKacLevel[hangiSehirYuklendi];

        float oran = (float)mevcutLevel / (float)sehirKacLevel;

        levelSPR.fillAmount = oran;

        altinLBLKosede.text = string.Format("{0:0,0}", Security.userCoin);
        cristalLBL.text = Security.userCristal.ToString();
        levelLBL.text = Lang.Get("Level") + ": " + mevcutLevel.ToString() + "/" + sehirKacLevel;
        sehirLBL.text = Lang.Get("City") + ": " + Lang.Get(sehirSTR[hangiSehirYuklendi]);
        komutanRutbeLBL.text = Lang.Get(komutanRutbeEN[rutbeINT].ToString());
    }

    /// <summary>
    /// Missing PlayerPrefs keys read as 0, which hides the matching button.
    /// </summary>
    void SilahlariAc()
    {
        dostKaleDerece = PlayerPrefs.GetInt("DostKaleAcik");
        havanDerece = PlayerPrefs.GetInt("HavanAcik");
        balonDerece = PlayerPrefs.GetInt("BalonAcik");
        okcuDerece = PlayerPrefs.GetInt("OkcuAcik");
        dondurucuDerece = PlayerPrefs.GetInt("DondurucuAcik");
        isinlamaDerece = PlayerPrefs.GetInt("IsinlamaAcik");

        // Cities come in pairs that share one enemy castle. Cities 0–1 use 0, 2–3 use 1, and so on
        // up to 8–9, which use 4.
        if (hangiSehirYuklendi == 0 || hangiSehirYuklendi == 1)
        {
            dusmanKaleDerece = 0;
        }
        else if (hangiSehirYuklendi == 2 || hangiSehirYuklendi == 3)
        {
            dusmanKaleDerece = 1;
        }
        else if (hangiSehirYuklendi == 4 || hangiSehirYuklendi == 5)
        {
            dusmanKaleDerece = 2;
        }
        else if (hangiSehirYuklendi == 6 || hangiSehirYuklendi == 7)
        {
            dusmanKaleDerece = 3;
        }
        else if (hangiSehirYuklendi == 8 || hangiSehirYuklendi == 9)
        {
            dusmanKaleDerece = 4;
        }

        // Level 0 still enables binaDostKale[0], while savunmaBTN stays hidden.
        binaDostKale[dostKaleDerece].SetActive(true);
        binaDusmanKale[dusmanKaleDerece].SetActive(true);

        if (balonDerece > 0)
        {
            balonBTN.SetActive(true);
        }
        else
        {
            balonBTN.SetActive(false);
        }

        if (isinlamaDerece > 0)
        {
            isinBTN.SetActive(true);
            // Levels start at 1 here, so level 2 enables binaIsinlama[1].
            binaIsinlama[isinlamaDerece - 1].SetActive(true);
        }
        else
        {
            isinBTN.SetActive(false);
        }

        if (dondurucuDerece > 0)
        {

            dondurBTN.SetActive(true);
            binaDondurucu[dondurucuDerece - 1].SetActive(true);
        }
        else
        {
            dondurBTN.SetActive(false);
        }

        if (havanDerece > 0)
        {
            havanBTN.SetActive(true);
        }
        else
        {
            havanBTN.SetActive(false);
        }

        if (dostKaleDerece > 0)
        {
            savunmaBTN.SetActive(true);

        }
        else
        {
            savunmaBTN.SetActive(false);
        }

        // Level 3 enables the first three okcu buildings.
        for (int i = 0; i < okcuDerece; i++)
        {
            binaOkcu[i].SetActive(true);
        }

    }

    /// <summary>
    /// StartCoroutine runs ALtinSaydir up to its first yield before returning. Security.userCoin is
    /// therefore already updated when the price checks below read it.
    /// </summary>
    public void AltinYaz(int a)
    {
        StartCoroutine(ALtinSaydir(a));

        // Each sprite is enabled only while the balance covers the matching Siparis price. Siparis
        // must be on the same GameObject.
        if (Security.userCoin >= GetComponent<Siparis>().balonFiyat)
        {
            balonSPR.enabled = true;
        }
        else
        {
            balonSPR.enabled = false;
        }

        if (Security.userCoin >= GetComponent<Siparis>().dondurucuFiyat)
        {
            dondurucuSPR.enabled = true;
        }
        else
        {
            dondurucuSPR.enabled = false;
        }

        if (Security.userCoin >= GetComponent<Siparis>().isinlamaFiyat)
        {
            isinlamaSPR.enabled = true;
        }
        else
        {
            isinlamaSPR.enabled = false;
        }

        if (Security.userCoin >= GetComponent<Siparis>().havanFiyat)
        {
            havanSPR.enabled = true;
        }
        else
        {
            havanSPR.enabled = false;
        }
    }

    public void AltinIndir(int a)
    {

    }

    /// <summary>
    /// Limits the low-gold prompt to once per loaded scene.
    /// </summary>
    bool mbAltinAl;
    /// <summary>
    /// Adds s to the balance, so a negative s spends gold, and rewrites the label. The prompt
    /// appears only when the balance is under 100, it has not appeared in this scene, and the
    /// stored counter shows fewer than 4 earlier prompts. In that case the counter is incremented,
    /// a pause is scheduled and a yes/no box is shown.
    /// </summary>
    IEnumerator ALtinSaydir(int s)
    {
        Security.userCoin = Security.userCoin + s;
        altinLBLKosede.text = string.Format("{0:0,0}", Security.userCoin);
        int ss = Security.userCoin;

        if (ss < 100 && mbAltinAl == false)
        {
            mbAltinAl = true;

            int zaten = PlayerPrefs.GetInt("mbAltinAzaldi");
            if (zaten < 4)
            {
                print(zaten);
                PlayerPrefs.SetInt("mbAltinAzaldi", zaten + 1);

                StartCoroutine("MBBirSaniyeSonra");

                string s1 = Lang.Get("GoldIsNotEnough");

                MessageBox.Show(s1, MessageBoxType.YesNo, AlertType.Coin);
                // Confirming shows the loading object and starts loading the Menu scene
                // asynchronously.
                MessageBox.messageOk += delegate
                {
                    loadingObj.SetActive(true);
                    Application.LoadLevelAsync("Menu");
                    return;
                };
            }
        }

        yield return null;
    }

    /// <summary>
    /// Waits 0.3 s of scaled time, letting the message box appear, then freezes the game. Awake and
    /// TimeScale set the scale back to 1.
    /// </summary>
    IEnumerator MBBirSaniyeSonra()
    {
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Set while a pulse is running, so a new call skips the loop.
    /// </summary>
    bool buyumeTezgahta;
    /// <summary>
    /// Scales the gold label over half a second by 0.55 + sIn(t*2)/4. At t = 0.25 the argument is
    /// 0.5 and sIn gives 1, so the scale peaks at 0.8. The label is then set back to 0.55.
    /// </summary>
    public IEnumerator AltinBuyume()
    {
        float gecenZaman = 0;
        if (buyumeTezgahta == false)
        {
            buyumeTezgahta = true;
            while (gecenZaman < 0.5f)
            {
                gecenZaman += Time.deltaTime;
                float boyut = sIn(gecenZaman * 2);
                altinLBLKosede.transform.localScale = new Vector3(0.55f + (boyut / 4), 0.55f + (boyut / 4));
                yield return null;
            }
        }
        altinLBLKosede.transform.localScale = new Vector3(0.55f, 0.55f);
        buyumeTezgahta = false;
        StopCoroutine("AltinBuyume");
    }

    public IEnumerator CanBuyume()
    {
        float gecenZaman = 0;
        while (gecenZaman < 0.5f)
        {
            gecenZaman += Time.deltaTime;
            yield return null;
        }
        StopCoroutine("CanBuyume");
    }

    bool altYuk;
    public void ALtinKristalYazdir()
    {

    }

    /// <summary>
    /// Computes 4s(1 - s), a parabola that is 0 at s = 0 and s = 1, peaks at 1 when s = 0.5, and
    /// goes negative outside that range.
    /// </summary>
    public float sIn(float s)
    {
        float d = (-4) * ((s * s) - s);
        return d;
    }

    void FixedUpdate()
    {

    }

    /// <summary>
    /// Each call subtracts one frame's Time.deltaTime. Starting from okgZ = 1, the calls keep
    /// okAtesiGorun true for about 0.8 s of frames. The value then drops to 0.2 or below, and the
    /// counter and both flags are cleared.
    /// </summary>
    public void OkAtesi()
    {
        if (okgZ > 0.2f)
        {
            okgZ -= Time.deltaTime;
            okAtesiGorun = true;
        }
        else
        {
            okAtesiGorun = false;
            okgZ = 0;
            okAtesiBL = false;

        }
    }

    public void DostKaleyeGirdi(GameObject gelenDost)
    {

    }

    /// <summary>
    /// Lowers Degiskenler.dostKaleCan by the unit's DU_AI.saldiriGucu, starts CanBuyume through the
    /// shared instance, plays the sound and destroys the unit.
    /// </summary>
    public void DusmanKaleyeGirdi(GameObject gelenDusman)
    {
        Degiskenler.dostKaleCan -= gelenDusman.GetComponent<DU_AI>().saldiriGucu;
        StartCoroutine(Instance.CanBuyume());
        SesYoneticisi.Instance.SesDusmanGirdi();
        Destroy(gelenDusman.gameObject);
    }
    

    public void Deprem()
    {
        cameraAnim.Play("depremAnim");
    }

    IEnumerator DepremiDurdur()
    {
        yield return new WaitForSeconds(0.6f);
        cameraAnim.Stop();
        StopCoroutine("DepremiDurdur");
    }

    void KameraGirisAnim()
    {
        cameraAnim.Play("introAnim");
    }

    /// <summary>
    /// While true, DusmanKaleDurumHesapla records no damage.
    /// </summary>
    public bool kalelerDursunBL;

    /// <summary>
    /// Subtracts the hit while health is at least 0, updates the bar and destroys the hitting
    /// object. Reaching 0 or less ends the battle as a loss. For example, with full health 100,
    /// three hits of 30 leave 10 with fill 0.1. A fourth hit gives -20, and OyunBitti restores 100.
    /// </summary>
    public void DostKaleDurumHesapla(int gelenSayi, GameObject gelen)
    {
        if (dostKaleMevcutDurum >= 0)
        {
            dostKaleMevcutDurum = dostKaleMevcutDurum - gelenSayi;
        }

        dosKalSagSPR.fillAmount = (float)dostKaleMevcutDurum / (float)dostKaleTamRakam;
        Destroy(gelen);

        if (dostKaleMevcutDurum <= 0)
        {
            OyunBitti(false);
        }
    }

    public void DusmanKaleDurumHesapla(int gelenSayi, GameObject gelen)
    {
        if (dusmanKaleMevcutDurum >= 0 && kalelerDursunBL == false)
        {
            // Every hit removes the attacker's strength, and none while kalelerDursunBL is set.
            dusmanKaleMevcutDurum = dusmanKaleMevcutDurum - gelenSayi;
        }

        dusKalSagSPR.fillAmount = (float)dusmanKaleMevcutDurum / (float)dusmanKaleTamRakam;
        dostListe.Remove(gelen.transform);
        Destroy(gelen);

        // For example, in a city of 5 levels, the fifth win brings mevcutLevel to 5 and sets the
        // grand-victory flag.
        if (dusmanKaleMevcutDurum <= 0)
        {
            mevcutLevel++;

            // Winning the city's last level marks the grand victory.
            if (mevcutLevel >= sehirKacLevel)
            {
                buyukZaferBL = true;
            }

            OyunBitti(true);
        }
    }

    /// <summary>
    /// Stops production on the Siparis component and zeroes the three order counters in
    /// Degiskenler.
    /// </summary>
    void SiparisiDurdur()
    {
        GetComponent<Siparis>().SiparisDurdur();
        Degiskenler.dost01Siparis = 0;
        Degiskenler.dost02Siparis = 0;
        Degiskenler.dost03Siparis = 0;
    }

    /// <summary>
    /// LevelAltinKristalSPR runs first so the HUD shows any level just added. Both castles are then
    /// restored to full so later hits start over. A win starts PanelZaferSCR.AltinSay as a
    /// coroutine owned by this component, while a loss also hides the gauge panel.
    /// </summary>
    void OyunBitti(bool zafer)
    {
        LevelAltinKristalSPR();
        dusmanKaleMevcutDurum = dusmanKaleTamRakam;
        dostKaleMevcutDurum = dostKaleTamRakam;

        SiparisiDurdur();
        SesYoneticisi.Instance.sesKilicBL = false;
        SesYoneticisi.Instance.StopCoroutine("SesKilic");
        dusKalSagSPR.fillAmount = 1;
        dosKalSagSPR.fillAmount = 1;

        if (zafer)
        {
            SesYoneticisi.Instance.SesZafer();
            panelZafer.SetActive(true);
            StartCoroutine(panelZafer.GetComponent<PanelZaferSCR>().AltinSay());
        }
        else
        {
            SesYoneticisi.Instance.SesYenilgi();
            panelYenilgi.SetActive(true);
            panelGosterge.SetActive(false);
        }



        // Emptying the lists and resetting the Siparis balloon flags and target area leaves
        // nothing aimed at or queued after the battle ends.
        okcuHedefListe.Clear();
        duSavunmaHattiListe.Clear();
        dostListe.Clear();
        savunmaHattiListe.Clear();
        GetComponent<Siparis>().HedefAlaniGizle(null);
        GetComponent<Siparis>().balonHazirMi = false;
        GetComponent<Siparis>().balonButonaBasti = false;
    }

    /// <summary>
    /// Accumulates scaled time, so the tutorial timeline halts while timeScale is 0.
    /// </summary>
    float gZB;
    /// <summary>
    /// Runs a 65-second tutorial timeline. Finger 0 shows from 3 to 6 s, finger 2 from 10 to 15 s,
    /// finger 3 from 20 to 24 s and finger 1 from 35 to 39 s.
    /// </summary>
    IEnumerator ParmakHareketi()
    {
        while (gZB < 65)
        {
            gZB += Time.deltaTime;

            if (gZB > 3 && gZB < 6)
            {
                parmaklar[0].SetActive(true);
            }
            else
            {
                parmaklar[0].SetActive(false);
            }

            if (gZB > 10)
            {
                parmaklar[2].SetActive(true);
            }
            if (gZB > 15)
            {
                parmaklar[2].SetActive(false);
            }

            if (gZB > 20)
            {
                parmaklar[3].SetActive(true);
            }
            if (gZB > 24)
            {
                parmaklar[3].SetActive(false);
            }

            if (gZB > 35 && gZB < 39)
            {
                parmaklar[1].SetActive(true);
            }
            else
            {
                parmaklar[1].SetActive(false);
            }

            yield return null;
        }

        StopCoroutine("ParmakHareketi");
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, then seeds the starting state: the coin and crystal balances,
    /// friendly castle level 0, balloon level 1, and the -1 marker that LevelBelirle reads for the
    /// rank. Every Setting weapon record is zeroed except the balloon, which starts at level 1 with
    /// 34 in each stat.
    /// </summary>
    void AyarlariSifirlaINV()
    {
        PlayerPrefs.DeleteAll();

        Security.userCoin = 100000;
        Security.userCristal = 100;
        PlayerPrefs.SetInt("DostKaleAcik", 0);
        PlayerPrefs.SetInt("BalonAcik", 1);
        PlayerPrefs.SetInt("ilkSehirFethedildi", -1);



        Setting.kale.seviye = 0;
        Setting.kale.saldiriGucu = 0;
        Setting.kale.uretimHizi = 0;
        Setting.kale.savunmaGucu = 0;

        Setting.balon.seviye = 1;
        Setting.balon.saldiriGucu = 34;
        Setting.balon.uretimHizi = 34;
        Setting.balon.savunmaGucu = 34;

        Setting.havan.seviye = 0;
        Setting.havan.saldiriGucu = 0;
        Setting.havan.uretimHizi = 0;
        Setting.havan.savunmaGucu = 0;

        Setting.isinlama.seviye = 0;
        Setting.isinlama.saldiriGucu = 0;
        Setting.isinlama.uretimHizi = 0;
        Setting.isinlama.savunmaGucu = 0;

        Setting.dondurucu.seviye = 0;
        Setting.dondurucu.saldiriGucu = 0;
        Setting.dondurucu.uretimHizi = 0;
        Setting.dondurucu.savunmaGucu = 0;

        Setting.okcu.seviye = 0;
        Setting.okcu.saldiriGucu = 0;
        Setting.okcu.uretimHizi = 0;
        Setting.okcu.savunmaGucu = 0;

        PlayerPrefs.SetString("OyuncuAdi", "PLAYER NAME");
        Setting.userName = "PLAYER NAME";
    }
}
