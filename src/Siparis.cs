/*
 * Runs the timed production of a battle scene. Start reads the loaded city index, loads prefab
 * variants for it, and reads prices, recharge times and upgrade levels from Setting and
 * PlayerPrefs. SiparisBaslat then starts the coroutines: flying units, attacking and defending
 * enemies, raiders, a repeating boss, two queues of friendly units, and up to four recharging
 * abilities. Purchases in StartDost01Uret and StartDost02Uret spend Security.userCoin and add to
 * counts in Degiskenler, which the production loops reduce by one unit every dostAra seconds.
 * Abilities fire from HedefAlaniGizle after HedefAlaniGoster lets the player aim. SiparisDurdur
 * stops all of this, and SiparisBaslat starts it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Siparis : MonoBehaviour
{
    /// <summary>
    /// Fixed world spawn points for the boss, defending enemies and attacking enemies. All three
    /// sit at x 22 and differ only in z.
    /// </summary>
    private Vector3 bossCikisNoktasi = new Vector3(22.0f, 0.0f, 0.5f);
    private Vector3 duSavCikisNoktasi = new Vector3(22.0f, 0.0f, 1.0f);
    private Vector3 duSalCikisNoktasi = new Vector3(22.0f, 0.0f, -0.5f);
    /// <summary>
    /// Shared by both enemy spawn loops. DusSalSavDng keeps overwriting it with the interval of the
    /// current phase, so it is not meant to be set from outside.
    /// </summary>
    public float dusmanUretimAra;
    public float ucanUretimAra;
    public int dostFiyat;
    public int dostSavFiyat;
    public int balonFiyat;
    public int isinlamaFiyat;
    public int dondurucuFiyat;
    public int havanFiyat;
    public UISprite balonSPR;
    public UISprite isinlamaSPR;
    public UISprite dondurSPR;
    public UISprite havanSPR;
    public UISprite[] dostSpSPR = new UISprite[2];
    public UILabel[] dostSpLBL = new UILabel[2];
    public UILabel[] dostSpFYT = new UILabel[2];
    public GameObject dost01PRF;
    public GameObject dost02PRF;
    public GameObject dusman01PRF;
    public GameObject dusman02PRF;
    public GameObject yagmaciPRF;
    public GameObject yagmaciM;
    public GameObject ucan01PRF;
    public GameObject bossPRF;
    public GameObject[] balonPRF = new GameObject[3];
    public GameObject dondurBTN;
    public GameObject havanBTN;
    public GameObject isinlamaPRF;
    public GameObject dondurucuPRF;
    public GameObject havanPRF;
    public UILabel balonLBL;
    public UILabel isinlamaLBL;
    public UILabel dondurucuLBL;
    public UILabel havanLBL;
    public CanYazdir canYazdir;
    /// <summary>
    /// Upgrade levels read from PlayerPrefs. A level of 0 keeps that ability's recharge coroutine
    /// from starting. A level n above 0 selects element n-1 of the Setting duration arrays, and for
    /// balloons also balonPRF[n-1].
    /// </summary>
    private int balonDerece;
    private int dondurucuDerece;
    private int havanDerece;
    private int isinlamaDerece;
    public GameObject hangiDoPRF;
    public GameObject hangiDuPRF;
    private GameObject dost01CLN;
    private GameObject dost02CLN;
    private GameObject dusman01CLN;
    private GameObject dusman02CLN;
    private GameObject ucanCLN;
    private Transform dostCikisNoktasi;
    private Transform ucanCikisNoktasi;
    private Transform balonCikisNoktasi;
    /// <summary>
    /// Recharge durations in seconds. They are used as float divisors for the fill sprites and are
    /// only read when the matching level is above 0.
    /// </summary>
    private int balonUretimSure;
    private int isinlamaUretimSure;
    private int havanUretimSure;
    private int dondurucuUretimSure;
    private int zorluk;
    /// <summary>
    /// Phase lengths and spawn intervals for the enemy cycle. The Sal fields are filled from column
    /// 0 of the Setting tables and the Sav fields from column 1.
    /// </summary>
    private float dusSalSureSnry;
    private float dusSavSureSnry;
    private float dusUrtAra;
    private float dusSalUretAra;
    private float dusSavUretAra;
    private int hangiSehirYuklendi;
    private int dostKaleDerece;
    private int dusmanKaleDerece;
    public float dostAra;
    /// <summary>
    /// True while Dost01Uret is running or about to start. StartDost01Uret checks it so that a
    /// running loop is not started a second time.
    /// </summary>
    private bool dost1TezgahDolu;
    private float dostSure;
    private bool dost2TezgahDolu;
    /// <summary>
    /// Kept in fields rather than locals, so progress toward the next enemy survives SiparisDurdur
    /// and carries on after SiparisBaslat.
    /// </summary>
    private float gecenZaman2;
    private float gecenZamanV;
    private float ekSure;
    private bool dusmanBossUretBL;
    private bool dusSaldirisiBL;
    private bool dusSalTezgah;
    private int duSavunmaMevcut;
    private float ucanUretimRandom;
    public bool balonHazirMi;
    public bool balonButonaBasti;
    private bool isinlamaHazirMi;
    private bool dondurucuHazirMi;
    private bool havanHazirMi;
    public KameraScript cameraContainer;
    public Transform hedefAlani;
    public Transform havanHedefeBak;
    public bool HedefAlaniGosterBL;
    private bool gostermeyeBasladiBL;
    private float silahXPos;
    private RaycastHit hit;

    /// <summary>
    /// Fills the five prefab fields for city indexes 0 to 9. Any other index, or a failed load,
    /// leaves the fields null. The first friendly/enemy variant changes on odd indexes and the
    /// second on even indexes from 2. For example, index 3 gives DO_05_S/DO_04_V, and index 4 keeps
    /// DO_05_S but switches to DO_06_V.
    /// </summary>
    private void DostDusmanBelirle()
    {
        switch (hangiSehirYuklendi)
        {
            case 0:
                dost01CLN = Resources.Load("DO_01_S") as GameObject;
                dost02CLN = Resources.Load("DO_02_V") as GameObject;
                dusman01CLN = Resources.Load("DU_01_S") as GameObject;
                dusman02CLN = Resources.Load("DU_02_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_01") as GameObject;
                break;
            case 1:
                dost01CLN = Resources.Load("DO_03_S") as GameObject;
                dost02CLN = Resources.Load("DO_02_V") as GameObject;
                dusman01CLN = Resources.Load("DU_03_S") as GameObject;
                dusman02CLN = Resources.Load("DU_02_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_01") as GameObject;
                break;
            case 2:
                dost01CLN = Resources.Load("DO_03_S") as GameObject;
                dost02CLN = Resources.Load("DO_04_V") as GameObject;
                dusman01CLN = Resources.Load("DU_03_S") as GameObject;
                dusman02CLN = Resources.Load("DU_04_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_01") as GameObject;
                break;
            case 3:
                dost01CLN = Resources.Load("DO_05_S") as GameObject;
                dost02CLN = Resources.Load("DO_04_V") as GameObject;
                dusman01CLN = Resources.Load("DU_05_S") as GameObject;
                dusman02CLN = Resources.Load("DU_04_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_02") as GameObject;
                break;
            case 4:
                dost01CLN = Resources.Load("DO_05_S") as GameObject;
                dost02CLN = Resources.Load("DO_06_V") as GameObject;
                dusman01CLN = Resources.Load("DU_05_S") as GameObject;
                dusman02CLN = Resources.Load("DU_06_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_02") as GameObject;
                break;
            case 5:
                dost01CLN = Resources.Load("DO_07_S") as GameObject;
                dost02CLN = Resources.Load("DO_06_V") as GameObject;
                dusman01CLN = Resources.Load("DU_07_S") as GameObject;
                dusman02CLN = Resources.Load("DU_06_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_03") as GameObject;
                break;
            case 6:
                dost01CLN = Resources.Load("DO_07_S") as GameObject;
                dost02CLN = Resources.Load("DO_08_V") as GameObject;
                dusman01CLN = Resources.Load("DU_07_S") as GameObject;
                dusman02CLN = Resources.Load("DU_08_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_03") as GameObject;
                break;
            case 7:
                dost01CLN = Resources.Load("DO_09_S") as GameObject;
                dost02CLN = Resources.Load("DO_08_V") as GameObject;
                dusman01CLN = Resources.Load("DU_09_S") as GameObject;
                dusman02CLN = Resources.Load("DU_08_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_04") as GameObject;
                break;
            case 8:
                dost01CLN = Resources.Load("DO_09_S") as GameObject;
                dost02CLN = Resources.Load("DO_10_V") as GameObject;
                dusman01CLN = Resources.Load("DU_09_S") as GameObject;
                dusman02CLN = Resources.Load("DU_10_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_04") as GameObject;
                break;
            case 9:
                dost01CLN = Resources.Load("DO_11_S") as GameObject;
                dost02CLN = Resources.Load("DO_10_V") as GameObject;
                dusman01CLN = Resources.Load("DU_11_S") as GameObject;
                dusman02CLN = Resources.Load("DU_10_V") as GameObject;
                ucanCLN = Resources.Load("UC_PR_05") as GameObject;
                break;
        }
    }

    /// <summary>
    /// Runs in Awake so Setting already holds its values when Start reads them below.
    /// </summary>
    private void Awake()
    {
        Setting.Init();
    }

    // Use this for initialization
    private void Start()
    {
        // Must be read first, because both DostDusmanBelirle and every per-city array lookup below
        // depend on it.
        hangiSehirYuklendi = OyunYoneticisi.Instance.hangiSehirYuklendi;
        DostDusmanBelirle();
        dostCikisNoktasi = OyunYoneticisi.Instance.dostCikisNoktasi;
        ucanCikisNoktasi = OyunYoneticisi.Instance.ucanCikisNoktasi;
        balonCikisNoktasi = OyunYoneticisi.Instance.balonCikisNoktasi;
        this.balonFiyat = Setting.blnUrtFiyat;
        this.isinlamaFiyat = Setting.isnUrtFiyat;
        this.dondurucuFiyat = Setting.dndUrtFiyat;
        this.havanFiyat = Setting.hvnUrtFiyat;
        this.balonLBL.text = this.balonFiyat.ToString();
        this.isinlamaLBL.text = this.isinlamaFiyat.ToString();
        this.dondurucuLBL.text = this.dondurucuFiyat.ToString();
        this.havanLBL.text = this.havanFiyat.ToString();
        // Per-city arrays are indexed directly by the city index, so an index past the end of an
        // array throws here.
        this.ucanUretimAra = Setting.ucanUretimAraARR[hangiSehirYuklendi];
        // GetInt returns 0 for a missing key, which leaves that ability locked.
        this.havanDerece = PlayerPrefs.GetInt("HavanAcik");
        this.balonDerece = PlayerPrefs.GetInt("BalonAcik");
        this.dondurucuDerece = PlayerPrefs.GetInt("DondurucuAcik");
        this.isinlamaDerece = PlayerPrefs.GetInt("IsinlamaAcik");
        // For example, a balloon level of 2 reads balonUretimSureARR[1].
        if (this.balonDerece > 0)
            this.balonUretimSure = Setting.balonUretimSureARR[this.balonDerece - 1];
        if (this.isinlamaDerece > 0)
            this.isinlamaUretimSure = Setting.isinlamaUretimSureARR[this.isinlamaDerece - 1];
        if (this.dondurucuDerece > 0)
            this.dondurucuUretimSure = Setting.dondurucuUretimSureARR[this.dondurucuDerece - 1];
        if (this.havanDerece > 0)
            this.havanUretimSure = Setting.havanUretimSureARR[this.havanDerece - 1];
        // The target marker stays hidden until HedefAlaniGosterIE turns it on during aiming.
        this.hedefAlani.renderer.enabled = false;
        this.dusSalSureSnry = Setting.dusSalSavSnry[this.hangiSehirYuklendi, 0];
        this.dusSavSureSnry = Setting.dusSalSavSnry[this.hangiSehirYuklendi, 1];
        this.dusSalUretAra = Setting.dusSalSavUretAra[this.hangiSehirYuklendi, 0];
        this.dusSavUretAra = Setting.dusSalSavUretAra[this.hangiSehirYuklendi, 1];
        this.dusmanKaleDerece = OyunYoneticisi.Instance.dusmanKaleDerece;
        this.dostKaleDerece = OyunYoneticisi.Instance.dostKaleDerece;
        this.dostAra = Setting.dostUrtSure[hangiSehirYuklendi];
        this.dostFiyat = Setting.dostFiyat[hangiSehirYuklendi];
        this.dostSavFiyat = Setting.dostSavFiyat[hangiSehirYuklendi];
        this.dostSpFYT[0].text = this.dostFiyat.ToString();
        this.dostSpFYT[1].text = this.dostSavFiyat.ToString();
        // Both order queues start empty for this scene.
        Degiskenler.dost01Siparis = 0;
        Degiskenler.dost02Siparis = 0;
        // Flips the stored kazansinMi flag on each Start. A stored 1 becomes 0, and any other
        // value, including a missing key, becomes 1.
        int num = PlayerPrefs.GetInt("kazansinMi");
        if (num == 1)
            PlayerPrefs.SetInt("kazansinMi", 0);
        else
            PlayerPrefs.SetInt("kazansinMi", 1);
        this.SiparisBaslat();
    }

    /// <summary>
    /// Starts each loop by its string name, so StopCoroutine with the same name can end it.
    /// Defending enemies start from city index 1, raiders from 3, and the boss from 5. The first
    /// boss comes after 60 seconds and then one every 240 seconds. Each call starts a new set of
    /// loops, so calling this again without SiparisDurdur runs every loop twice.
    /// </summary>
    public void SiparisBaslat()
    {
        this.StartCoroutine("UcanUret");
        this.StartCoroutine("DusSalSavDng");
        this.StartCoroutine("duSaldirUretIE");
        if (this.hangiSehirYuklendi != 0)
            this.StartCoroutine("duSavunmaUretIE");
        if (this.hangiSehirYuklendi > 2)
            this.StartCoroutine("YagmaciUret");
        if (this.hangiSehirYuklendi > 4)
            this.InvokeRepeating("BossUret", 60f, 240f);
        // Marked busy before its production loop starts, like the second one left busy by a stop;
        // each loop clears its flag when no orders are left, at once if none are queued.
        this.dost1TezgahDolu = true;
        this.StartCoroutine("Dost01Uret");
        this.StartCoroutine("Dost02Uret");
        // Resets both order slots to an idle look. The production loops rewrite the labels and
        // fills on their next pass.
        this.dostSpLBL[0].text = 0.ToString();
        this.dostSpLBL[1].text = 0.ToString();
        this.dostSpSPR[0].fillAmount = 1f;
        this.dostSpSPR[1].fillAmount = 1f;
        if (this.balonDerece > 0)
            this.StartCoroutine("BalonUretIE");
        if (this.isinlamaDerece > 0)
            this.StartCoroutine("IsinlamaUretIE");
        if (this.dondurucuDerece > 0)
            this.StartCoroutine("DondurucuUretIE");
        if (this.havanDerece > 0)
            this.StartCoroutine("HavanUretIE");
        // If an enemy cannon is tagged in the scene, it is allowed to fire again. Without one, the
        // method simply returns.
        GameObject gameObject = GameObject.FindGameObjectWithTag("dusmanTop");
        if (gameObject == null)
            return;
        gameObject.GetComponent<DusmanTopSCR>().AtisDursun(false);
    }

    public void SiparisDurdur()
    {
        // Stops every timer here, including spawners, recharges, the raider loop and the boss
        // timer.
        this.StopAllCoroutines();
        // Needed in addition to StopAllCoroutines, because that call does not cancel an
        // InvokeRepeating timer.
        this.CancelInvoke("BossUret");
        GameObject gameObject = GameObject.FindGameObjectWithTag("dusmanTop");
        if (gameObject != null)
            gameObject.GetComponent<DusmanTopSCR>().AtisDursun(true);
    }

    private void FixedUpdate()
    {
        // Aims the mortar pivot at a point 25 units above the target marker. HavanUret later fires
        // using this rotation.
        Vector3 position = this.hedefAlani.position;
        this.havanHedefeBak.LookAt(new Vector3(position.x, position.y + 25f, position.z));
        // Shortens the friendly production interval by one second for every 100 seconds of play.
        // The floor is 2 for city indexes below 5 and 3 for indexes 5 to 7; at 8 and 9 it never
        // shrinks. For example, with dostAra at 10 and index 0, it reaches 2 after about 800
        // seconds. The last step can go slightly below the floor.
        if (this.dostAra > 2f && this.hangiSehirYuklendi < 5)
            this.dostAra -= Time.deltaTime / 100f;
        else if (this.dostAra > 3f && this.hangiSehirYuklendi > 4 && this.hangiSehirYuklendi < 8)
            this.dostAra -= Time.deltaTime / 100f;
    }

    /// <summary>
    /// Accepts an order only when the player can pay and fewer than dostKaleDerece*3+3 are queued;
    /// at level 2 that cap is 9. A loop that is already running picks up the extra order through
    /// its while check, so a new loop is started only when idle.
    /// </summary>
    public void StartDost01Uret()
    {
        if (Security.userCoin < this.dostFiyat || Degiskenler.dost01Siparis >= this.dostKaleDerece * 3 + 3)
            return;
        Security.userCoin -= this.dostFiyat;
        ++Degiskenler.dost01Siparis;
        OyunYoneticisi.Instance.AltinYaz(0);
        if (!this.dost1TezgahDolu)
            this.StartCoroutine("Dost01Uret");
        this.dostSpLBL[0].text = Degiskenler.dost01Siparis.ToString();
        this.dost1TezgahDolu = true;
    }

    /// <summary>
    /// For each queued order, fills the slot sprite over dostAra seconds, spawns one unit and
    /// decrements the count. dostAra is read every frame, so shrinking in FixedUpdate shortens a
    /// cycle already in progress. When the count reaches zero the loop ends and the slot is marked
    /// free.
    /// </summary>
    private IEnumerator Dost01Uret()
    {
        while (Degiskenler.dost01Siparis > 0)
        {
            this.dostSpSPR[0].fillAmount = 0f;
            float gecenZaman = 0f;
            while (gecenZaman < this.dostAra)
            {
                this.dostSpSPR[0].fillAmount = gecenZaman / this.dostAra;
                gecenZaman += Time.deltaTime;
                yield return null;
            }
            // Spawned units are parented under the object tagged silinecekAskerTG. They are named
            // with the shared dostAdNo counter, which increments after use.
            GameObject yeniDost = UnityEngine.Object.Instantiate(this.dost01CLN, this.dostCikisNoktasi.position, this.transform.rotation) as GameObject;
            yeniDost.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
            yeniDost.name = "DOST_" + Degiskenler.dostAdNo.ToString();
            ++Degiskenler.dostAdNo;
            // The check keeps the queue count from going below zero.
            if (Degiskenler.dost01Siparis > 0)
                --Degiskenler.dost01Siparis;
            this.dostSpLBL[0].text = Degiskenler.dost01Siparis.ToString();
            SesYoneticisi.Instance.SesDostDogdu();
        }
        this.dost1TezgahDolu = false;
    }

    /// <summary>
    /// The cap counts both defenders already standing in savunmaHattiListe and those still queued.
    /// For example, dostKaleDerece 3 allows 6 in total.
    /// </summary>
    public void StartDost02Uret()
    {
        if (Security.userCoin < this.dostSavFiyat || OyunYoneticisi.Instance.savunmaHattiListe.Count + Degiskenler.dost02Siparis >= this.dostKaleDerece * 2)
            return;
        Security.userCoin -= this.dostSavFiyat;
        ++Degiskenler.dost02Siparis;
        OyunYoneticisi.Instance.AltinYaz(0);
        if (!this.dost2TezgahDolu)
            this.StartCoroutine("Dost02Uret");
        this.dostSpLBL[1].text = Degiskenler.dost02Siparis.ToString();
        this.dost2TezgahDolu = true;
    }

    /// <summary>
    /// Same cycle as Dost01Uret, but for slot index 1 and dost02CLN. It shares the same dostAra, so
    /// both queues speed up together.
    /// </summary>
    private IEnumerator Dost02Uret()
    {
        while (Degiskenler.dost02Siparis > 0)
        {
            this.dostSpSPR[1].fillAmount = 0f;
            float gecenZaman = 0f;
            while (gecenZaman < this.dostAra)
            {
                dostSpSPR[1].fillAmount = gecenZaman / dostAra;
                gecenZaman += Time.deltaTime;
                yield return null;
            }
            GameObject yeniDost = UnityEngine.Object.Instantiate(dost02CLN, dostCikisNoktasi.position, transform.rotation) as GameObject;
            yeniDost.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
            yeniDost.name = "DOST_" + Degiskenler.dostAdNo.ToString();
            ++Degiskenler.dostAdNo;
            if (Degiskenler.dost02Siparis > 0)
                --Degiskenler.dost02Siparis;
            this.dostSpLBL[1].text = Degiskenler.dost02Siparis.ToString();
            SesYoneticisi.Instance.SesDostDogdu();
        }
        this.dost2TezgahDolu = false;
    }

    /// <summary>
    /// Alternates forever: the defence-phase interval for dusSavSureSnry seconds, then the
    /// attack-phase interval for dusSalSureSnry seconds. It starts in the defence phase.
    /// </summary>
    private IEnumerator DusSalSavDng()
    {
        while (true)
        {
            this.dusmanUretimAra = this.dusSavUretAra;
            yield return new WaitForSeconds(this.dusSavSureSnry);
            this.dusmanUretimAra = this.dusSalUretAra;
            yield return new WaitForSeconds(this.dusSalSureSnry);
        }
    }

    /// <summary>
    /// Waits until gecenZaman2 reaches the current dusmanUretimAra, so a phase switch mid-count
    /// changes the remaining wait. duSaldirUret resets the timer, and the trailing yield spaces
    /// each new count by a frame.
    /// </summary>
    private IEnumerator duSaldirUretIE()
    {
        while (true)
        {
            while (this.gecenZaman2 < this.dusmanUretimAra)
            {
                this.gecenZaman2 += Time.deltaTime;
                yield return null;
            }
            if (!this.dusSalTezgah)
                this.duSaldirUret();
            yield return null;
        }
    }

    /// <summary>
    /// Spawns one attacking enemy at its fixed point. dusmanAdNo is incremented before naming, so
    /// each name carries the new value. Clearing gecenZaman2 restarts the wait in duSaldirUretIE.
    /// </summary>
    private void duSaldirUret()
    {
        this.dusSalTezgah = true;
        GameObject gameObject = UnityEngine.Object.Instantiate(this.dusman01CLN, this.duSalCikisNoktasi, this.transform.rotation) as GameObject;
        gameObject.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
        ++Degiskenler.dusmanAdNo;
        gameObject.transform.name = "DUSMAN_" + Degiskenler.dusmanAdNo.ToString();
        SesYoneticisi.Instance.SesDusmanDogdu();
        this.gecenZaman2 = 0.0f;
        this.dusSalTezgah = false;
    }

    /// <summary>
    /// Same timing as duSaldirUretIE, but with its own timer gecenZamanV, so the two enemy types
    /// count independently against the same interval.
    /// </summary>
    private IEnumerator duSavunmaUretIE()
    {
        while (true)
        {
            while (this.gecenZamanV < this.dusmanUretimAra)
            {
                this.gecenZamanV += Time.deltaTime;
                yield return null;
            }
            this.duSavunmaUret();
            yield return null;
        }
    }

    /// <summary>
    /// Caps standing defenders at dusmanKaleDerece*2-2: level 3 allows 4, and level 1 allows none.
    /// The timer resets even when nothing spawns, so the next check waits a full interval.
    /// </summary>
    private void duSavunmaUret()
    {
        this.duSavunmaMevcut = OyunYoneticisi.Instance.duSavunmaHattiListe.Count;
        if (this.duSavunmaMevcut < this.dusmanKaleDerece * 2 - 2)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(this.dusman02CLN, this.duSavCikisNoktasi, this.transform.rotation) as GameObject;
            gameObject.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
            ++Degiskenler.dusmanAdNo;
            gameObject.transform.name = "DUSMAN_" + Degiskenler.dusmanAdNo.ToString();
            SesYoneticisi.Instance.SesDusmanDogdu();
        }
        this.gecenZamanV = 0.0f;
    }

    /// <summary>
    /// Called by the InvokeRepeating timer set in SiparisBaslat. It spawns at the fixed boss point
    /// and takes the next dusmanAdNo name.
    /// </summary>
    private void BossUret()
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(this.bossPRF, this.bossCikisNoktasi, this.transform.rotation) as GameObject;
        gameObject.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
        ++Degiskenler.dusmanAdNo;
        gameObject.transform.name = "DUSMAN_" + Degiskenler.dusmanAdNo.ToString();
        SesYoneticisi.Instance.SesBossDogdu();
    }

    /// <summary>
    /// Spawns a flying unit every ucanUretimAra seconds, then waits 2 seconds before playing its
    /// sound. That wait is not counted, so one cycle takes ucanUretimAra+2 seconds. The sound is
    /// chosen by comparing the loaded prefab's name with UC_PR_05, the variant loaded for city
    /// index 9.
    /// </summary>
    private IEnumerator UcanUret()
    {
        float gecenZaman = 0.0f;
        while (true)
        {
            while (gecenZaman < this.ucanUretimAra)
            {
                gecenZaman += Time.deltaTime;
                yield return null;
            }
            GameObject yeniDusman = UnityEngine.Object.Instantiate(this.ucanCLN, this.ucanCikisNoktasi.position, this.transform.rotation) as GameObject;
            yeniDusman.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
            gecenZaman = 0.0f;
            yield return new WaitForSeconds(2f);
            if (this.ucanCLN.name == "UC_PR_05")
                SesYoneticisi.Instance.SesEjder();
            else
                SesYoneticisi.Instance.SesUcan();
        }
    }

    /// <summary>
    /// Fills the balloon sprite over balonUretimSure seconds. balonHazirMi becomes true on the
    /// frame the elapsed time passes the duration, and the fill is then set to full.
    /// </summary>
    private IEnumerator BalonUretIE()
    {
        float gecenZaman = 0.0f;
        while (gecenZaman < this.balonUretimSure)
        {
            this.balonSPR.fillAmount = gecenZaman / this.balonUretimSure;
            gecenZaman += Time.deltaTime;
            if (gecenZaman > this.balonUretimSure)
                this.balonHazirMi = true;
            yield return null;
        }
        this.balonSPR.fillAmount = 1f;
        this.StopCoroutine("BalonUretIE");
    }

    /// <summary>
    /// Spends coins and spawns only when the balloon is ready and affordable. The recharge
    /// coroutine is started on every call, whether or not a balloon was bought.
    /// </summary>
    private void BalonUret()
    {
        if (this.balonHazirMi && Security.userCoin >= this.balonFiyat)
        {
            this.balonHazirMi = false;
            // The balloon prefab is picked by level: level 1 uses balonPRF[0]. The array has 3
            // entries.
            GameObject gameObject = UnityEngine.Object.Instantiate(this.balonPRF[this.balonDerece - 1], this.balonCikisNoktasi.position, this.balonCikisNoktasi.transform.rotation) as GameObject;
            gameObject.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
            gameObject.SetActive(true);
            Security.userCoin -= this.balonFiyat;
            OyunYoneticisi.Instance.AltinYaz(0);
        }
        this.StartCoroutine("BalonUretIE");
    }

    /// <summary>
    /// Clears readiness first, so a restarted recharge keeps the ability locked until the bar is
    /// full again.
    /// </summary>
    private IEnumerator IsinlamaUretIE()
    {
        this.isinlamaHazirMi = false;
        float gecenZaman = 0.0f;
        while (gecenZaman < this.isinlamaUretimSure)
        {
            this.isinlamaSPR.fillAmount = gecenZaman / this.isinlamaUretimSure;
            gecenZaman += Time.deltaTime;
            if (gecenZaman > this.isinlamaUretimSure)
            {
                this.isinlamaHazirMi = true;
                this.isinlamaSPR.fillAmount = 1f;
            }
            yield return null;
        }
        this.StopCoroutine("IsinlamaUretIE");
    }

    /// <summary>
    /// Also refuses while OyunYoneticisi reports a teleport already in the scene.
    /// LevelAltinKristalSPR runs even if IsinlamaUret then returns early because the recharge is
    /// not finished.
    /// </summary>
    private void StartIsinlamaUret()
    {
        if (Security.userCoin < this.isinlamaFiyat || OyunYoneticisi.Instance.isinlamaSahnede)
            return;
        this.IsinlamaUret();
        OyunYoneticisi.Instance.LevelAltinKristalSPR();
    }

    private void IsinlamaUret()
    {
        if (!this.isinlamaHazirMi || Security.userCoin < this.isinlamaFiyat)
            return;
        // Placed at the aimed x position stored by HedefAlaniGosterIE, on the ground at y 0. The
        // recharge then restarts, which clears isinlamaHazirMi.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.isinlamaPRF, new Vector3(this.silahXPos, 0.0f, 0.0f), this.transform.rotation) as GameObject;
        gameObject.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
        SesYoneticisi.Instance.SesIsinlama();
        Security.userCoin -= this.isinlamaFiyat;
        OyunYoneticisi.Instance.AltinYaz(0);
        this.StartCoroutine("IsinlamaUretIE");
    }

    /// <summary>
    /// The loop runs 0.1 seconds past the duration, so the &gt;= check that sets readiness and a
    /// full fill is reached at least once before it ends. Time is added before the fill is
    /// computed.
    /// </summary>
    private IEnumerator DondurucuUretIE()
    {
        this.dondurucuHazirMi = false;
        float gecenZaman = 0.0f;
        while (gecenZaman < this.dondurucuUretimSure + 0.1f)
        {
            gecenZaman += Time.deltaTime;
            this.dondurSPR.fillAmount = gecenZaman / this.dondurucuUretimSure;
            if (gecenZaman >= this.dondurucuUretimSure)
            {
                this.dondurucuHazirMi = true;
                this.dondurSPR.fillAmount = 1f;
            }
            yield return null;
        }
        this.StopCoroutine("DondurucuUretIE");
    }

    /// <summary>
    /// The recharge is restarted before the spawn. Its first step clears dondurucuHazirMi, so a
    /// second press in the same frame is rejected.
    /// </summary>
    private void StartDondurucuUret()
    {
        if (!this.dondurucuHazirMi || Security.userCoin < this.dondurucuFiyat)
            return;
        this.StartCoroutine("DondurucuUretIE");
        GameObject gameObject = UnityEngine.Object.Instantiate(this.dondurucuPRF, new Vector3(this.silahXPos, 0.2f, 0.0f), this.transform.rotation) as GameObject;
        gameObject.gameObject.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
        SesYoneticisi.Instance.SesDondurucu();
        Security.userCoin -= this.dondurucuFiyat;
        OyunYoneticisi.Instance.LevelAltinKristalSPR();
    }

    private void StartHavanUret()
    {
        if (Security.userCoin < this.havanFiyat)
            return;
        this.StartCoroutine("HavanUret");
    }

    /// <summary>
    /// Same recharge pattern as IsinlamaUretIE, for the mortar: readiness is cleared at the start
    /// and set once the elapsed time passes havanUretimSure.
    /// </summary>
    private IEnumerator HavanUretIE()
    {
        this.havanHazirMi = false;
        float gecenZaman = 0.0f;
        while (gecenZaman < this.havanUretimSure)
        {
            this.havanSPR.fillAmount = gecenZaman / this.havanUretimSure;
            gecenZaman += Time.deltaTime;
            if (gecenZaman > this.havanUretimSure)
            {
                this.havanHazirMi = true;
                this.havanSPR.fillAmount = 1f;
            }
            yield return null;
        }
        this.StopCoroutine("HavanUretIE");
    }

    /// <summary>
    /// Runs the Ates coroutine from the HavanSCR on havanPRF on this behaviour, passing the
    /// rotation FixedUpdate aimed at the marker. The recharge then restarts. Because Ates runs on
    /// this behaviour, SiparisDurdur also stops it.
    /// </summary>
    private void HavanUret()
    {
        if (!this.havanHazirMi || Security.userCoin < this.havanFiyat)
            return;
        this.StartCoroutine(this.havanPRF.GetComponent<HavanSCR>().Ates(this.havanHedefeBak.rotation));
        Security.userCoin -= this.havanFiyat;
        OyunYoneticisi.Instance.AltinYaz(0);
        this.StartCoroutine("HavanUretIE");
        this.StartCoroutine("HavanBeklet");
    }

    private IEnumerator HavanBeklet()
    {
        yield return new WaitForSeconds(2f);
        this.StopCoroutine("HavanBeklet");
    }

    /// <summary>
    /// Locks the camera while the player aims. HedefAlaniGosterIE keeps running for as long as
    /// HedefAlaniGosterBL stays true.
    /// </summary>
    public void HedefAlaniGoster()
    {
        this.cameraContainer.KameraKilit();
        this.HedefAlaniGosterBL = true;
        if (this.gostermeyeBasladiBL)
            return;
        this.StartCoroutine(this.HedefAlaniGosterIE());
    }

    /// <summary>
    /// Handles the release of an ability button. The aimed x is copied to OyunYoneticisi before the
    /// ability runs. A null object, or a name not in the switch, fires nothing. In every case the
    /// camera is unlocked, the flag is cleared (which ends the aim loop) and the marker is hidden.
    /// </summary>
    public void HedefAlaniGizle(GameObject a)
    {
        OyunYoneticisi.Instance.silahXPos = this.silahXPos;
        if (a != null)
        {
            switch (a.name)
            {
                case "BalonBtn":
                    this.BalonUret();
                    break;
                case "IsinlamaBtn":
                    this.StartIsinlamaUret();
                    break;
                case "DondurucuBtn":
                    this.StartDondurucuUret();
                    break;
                case "HavanBtn":
                    this.HavanUret();
                    break;
            }
        }
        this.cameraContainer.KameraKilitAc();
        this.HedefAlaniGosterBL = false;
        this.hedefAlani.renderer.enabled = false;
        this.StopCoroutine("HedefAlaniGosterIE");
        this.gostermeyeBasladiBL = false;
    }

    /// <summary>
    /// Each frame while aiming, shows the marker and, while the left mouse button is held, casts a
    /// ray up to 200 units from the main camera. The hit x is clamped to 2..18; for example, a hit
    /// at x 25 puts the marker at 18. y is fixed at 0.2 and z at 0. A miss leaves the last position
    /// unchanged.
    /// </summary>
    private IEnumerator HedefAlaniGosterIE()
    {
        while (this.HedefAlaniGosterBL)
        {
            this.HedefAlaniGosterBL = true;
            this.hedefAlani.renderer.enabled = true;
            if (Input.GetMouseButton(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Editor-only debug line, drawn to the previous frame's hit point because the
                // raycast below has not run yet.
                Debug.DrawLine(ray.origin, this.hit.point);
                if (Physics.Raycast(ray, out this.hit, 200f))
                {
                    float num = Mathf.Clamp(this.hit.point.x, 2f, 18f);
                    this.hedefAlani.transform.position = new Vector3(num, 0.2f, 0.0f);
                    this.silahXPos = num;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Repeats a 40-second cycle: 20 seconds idle, then both raider animations play for 20 seconds
    /// and stop.
    /// </summary>
    private IEnumerator YagmaciUret()
    {
        while (true)
        {
            yield return new WaitForSeconds(20f);
            this.yagmaciPRF.animation.Play("yagmaci");
            this.yagmaciM.animation.Play();
            yield return new WaitForSeconds(20f);
            this.yagmaciPRF.animation.Stop();
            this.yagmaciM.animation.Stop();
        }
    }
}
