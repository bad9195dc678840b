/*
 * Drives one friendly soldier from its spawn point toward the enemy exit point. It pairs
 * one-to-one with an enemy it touches and trades damage with that enemy until one side dies.
 * IlkDegerler runs once and registers the soldier in the game manager's dostListe. After that,
 * FixedUpdate calls YuruDur, HedefBak and DusmanaGit while the soldier is alive, and calls Savas
 * once a fight has begun. Cannon hits arrive through OnTriggerEnter and are applied later by a
 * coroutine, and death goes through OlumAnim, which removes the soldier from dostListe and
 * destroys it a second later.
 */
using UnityEngine;
using System.Collections;

public class DO_AI : MonoBehaviour
{
    public Transform DusmanST;//Hedef 
    public float hiz;
    public int karakterDerece;
    Transform dusmanCikisNoktasi;
    #region degiskenler
    public Transform DostM;
    public SaglikCubuguSCR SaglikCubugu;
    public float savunmaGucu, saldiriGucu;
    /// <summary>
    /// Full defense captured at start; the health bar ratio divides by it, so a zero value would
    /// make that ratio infinite or NaN.
    /// </summary>
    float savunmaGucuTam;
    Transform _transform;
    public float mesafe;
    public bool olduMu;
    bool savasBasladi, birKereSavasti;
    /// <summary>
    /// Distance moved per fixed step, derived from karakterDerece in IlkDegerler.
    /// </summary>
    float hizHesap;
    float dusmanTopSaldiriGucu;
    int hangiSehirYuklendi;
    float rZ, rA;
    /// <summary>
    /// tX is the starting x gap to the exit point, and mX, nX and fX are per-step values of the
    /// curved walk in YuruDur.
    /// </summary>
    float tX, mX, nX, fX;
    /// <summary>
    /// Accumulated lifetime in game seconds.
    /// </summary>
    float gZ;
    bool kilicKalkti;
    #endregion

    #region Start
    void Start()
    {
        IlkDegerler();
    }
    #endregion
    #region IlkDegerler
    void IlkDegerler()
    {
        savunmaGucuTam = savunmaGucu;//karaktere ait savunma gucu bilgisi
        rZ =Random.Range(-2f,2f);
       // a is an integer from -10 to 9, so the two branches below give rA the value -1 or 1 with
       // equal odds.
       int a =  Random.Range(-10,10);
       if (a < 0)
           rA = -1;
       if (a >= 0)
           rA = 1;
        savunmaGucuTam = savunmaGucu;//savunma gucu degeri saglik cubugu icin tutulur
        SaglikCubugu.oran = 1;//saglik cubugu en basta doludur
        dusmanCikisNoktasi = OyunYoneticisi.Instance.dusmanCikisNoktasi;
        tX =Mathf.Abs(transform.position.x - dusmanCikisNoktasi.position.x);
        _transform = transform;
        // A higher karakterDerece means a slower step: karakterDerece 4 gives 0.02 - 5/1000 =
        // 0.015 units per fixed step.
        hizHesap =0.02f-(karakterDerece+1)/1000f;
        OyunYoneticisi.Instance.dostListe.Add(transform);
        hangiSehirYuklendi = OyunYoneticisi.Instance.hangiSehirYuklendi;
        // The cannon damage is read by the loaded city's index, so hangiSehirYuklendi must be a
        // valid index into dusmanTopSalGucARR.
        dusmanTopSaldiriGucu = Setting.dusmanTopSalGucARR[hangiSehirYuklendi];
    }
    #endregion
    #region FixedUpdate
    void FixedUpdate()
    {
        if (!olduMu)
        {
            YuruDur();//karakter duruyorsa ve savasabilir durumda ise duspana dogru yuru
            HedefBak();//dusmana veya hedef noktasina gore karakter rotasyonu aktarimi
            DusmanaGit();
        }
        if (savasBasladi)
        {
            Savas();
        }
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so gZ counts scaled game seconds
        // and a soldier still present after 60 of them is destroyed.
        gZ += Time.deltaTime;
        if(gZ > 60)
        {
            Destroy(gameObject);
        }
    }
#endregion
    #region YuruDur
    void YuruDur()
    {
        if (savunmaGucu <= 0)
        {
            olduMu = true;
        }
        if (DusmanST == null && !olduMu && !birKereSavasti)
        {
                // nX falls from 1 at spawn to 0 at the exit point, and fX = -4(nX² - nX) traces an
                // arc that is 0 at both ends and 1 halfway (nX 0.5 gives -4(0.25 - 0.5) = 1), so z
                // swings out to rZ*rA mid-route and back while x advances by hiz and y is held at
                // 0.
                mX = Mathf.Abs(transform.position.x - dusmanCikisNoktasi.position.x);
                nX = mX / tX;
                fX = ((nX * nX) - nX) * -4;
                _transform.position = new Vector3(_transform.position.x + hiz, 0, fX * rZ * rA);
                DostM.animation.Play("yuru");
                // The walk animation slows with rank: karakterDerece 0 gives 1/1/2 + 0.5 = 1.0,
                // and karakterDerece 3 gives 1/4/2 + 0.5 = 0.625.
                DostM.animation["yuru"].speed = 1f / (karakterDerece + 1) / 2f + 0.5f;
        }
        // After a first fight, the soldier drops the arc and moves straight at the exit point by
        // hizHesap per step.
        if (DusmanST == null && !olduMu && birKereSavasti)
        {
            transform.position = Vector3.MoveTowards(transform.position, dusmanCikisNoktasi.position, hizHesap);
            DostM.animation.Play("yuru");
            DostM.animation["yuru"].speed = 1f / (karakterDerece + 1) / 2f + 0.5f;
        }
        // Within 0.5 of the exit point, saldiriGucu truncated to int is reported together with
        // this object, on every fixed step in which the condition holds.
        float hienen = Vector3.Distance(_transform.position, dusmanCikisNoktasi.position);
        if (hienen <= 0.5f)
        {
            OyunYoneticisi.Instance.DusmanKaleDurumHesapla((int)(saldiriGucu), gameObject);
        }
    }
    #endregion
    #region OntriggerEnter
    void OnTriggerEnter(Collider carpan)
    {
        // Pairing happens only when both this soldier and the enemy are free, and the enemy's
        // DU_AI is told to start fighting as well.
        if (carpan.tag== "dusman" && carpan.GetComponent<DU_AI>().DostST==null && DusmanST==null)
        {
            carpan.GetComponent<DU_AI>().DostST = transform;
            carpan.GetComponent<DU_AI>().savasBasladi = true;
            DusmanST = carpan.transform;
        }
        if(carpan.tag=="dusmanGulle")
        {
           Vector3 carpanPos = carpan.transform.position;
            // Damage scales with the shell's distance: at distance 2, 2/8 = 0.25 and 1 - 0.25 =
            // 0.75, so the soldier loses 0.75 of the city's cannon power.
            float mesafeTemp = Mathf.Abs(Vector3.Distance(transform.position, carpanPos) / 8);
            mesafeTemp = Mathf.Abs(1 - mesafeTemp);
            float savunmaGucuAzalma = dusmanTopSaldiriGucu * mesafeTemp;
            StartCoroutine(DusmanGulleCarti(carpanPos,savunmaGucuAzalma));
        }
        if (carpan.name == "isinlamaKuresi")
        {
            // Dropping the target sends the soldier back to walking in YuruDur.
            DusmanST = null;
        }
    }
    #endregion
    #region DusmanGulleCarti
    private IEnumerator DusmanGulleCarti(Vector3 carpanPos,float savunmaGucuAzalma)
    {
        // Damage waits 0.3 seconds, so a soldier can be hit after it has already died; it then
        // does not die again.
        yield return new WaitForSeconds(0.3f);
        savunmaGucu -= savunmaGucuAzalma;
        SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = savunmaGucu / savunmaGucuTam;
        if (savunmaGucu <= 0 && !olduMu)
        {
            StartCoroutine("OlumAnim");
        }
        yield return null;
    }
    #endregion
    #region HedefBak
    /// <summary>
    /// Faces the paired enemy while one exists, otherwise the exit point. Only the yaw is kept, and
    /// a Slerp factor of 0.2 turns a fifth of the remaining angle each step.
    /// </summary>
    void HedefBak()
    {
        Transform hedef;
        if (olduMu)
        {
            hedef = gameObject.transform;
        }
        if (DusmanST != null && !olduMu && DusmanST != null)
        {
            hedef = DusmanST.transform;
        }
        else
        {
            hedef = dusmanCikisNoktasi.transform;
        }
        Vector3 euler = Quaternion.LookRotation(hedef.position - transform.position).eulerAngles;
        euler.x = 0;
        euler.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(euler), 0.2f);
    }
    #endregion
    #region Mesafe
    float Mesafe(Vector3 ben, Vector3 sen)
    {
        float m = Vector3.Distance(ben, sen);
        return m;
    }

    #endregion
    #region DusmanaGit
    void DusmanaGit()
    {
        // Closes on the paired enemy at twice hizHesap until within 1 unit, then flags the fight;
        // at a distance of exactly 1, neither branch fires.
        if ( DusmanST != null && Mesafe(transform.position,DusmanST.transform.position)>1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, DusmanST.transform.position, hizHesap+hizHesap);
        }
        if (DusmanST != null && Mesafe(transform.position, DusmanST.transform.position) < 1f)
        {
            savasBasladi = true;
        }
    }
    #endregion
    #region Savas
    /// <summary>
    /// Within 1.1 units of the paired enemy, the soldier plays the fight animation and loses the
    /// enemy's saldiriGucu per second (scaled by Time.deltaTime). Damage applies only once
    /// kilicKalkti is set and while the enemy's donduMu and olduMu are both false.
    /// </summary>
    void Savas()
    {
        if (DusmanST != null && Mesafe(transform.position, DusmanST.position) < 1.1f && !olduMu)
        {
            DostM.animation.CrossFade("savas", 0.1f);
            // KiliciKaldir is started on every step in range; the first one sets kilicKalkti after
            // 0.5 s, so damage begins half a second into contact.
            StartCoroutine("KiliciKaldir");
            if (!DusmanST.GetComponent<DU_AI>().donduMu && kilicKalkti && !DusmanST.GetComponent<DU_AI>().olduMu)
            {
                savunmaGucu -= DusmanST.GetComponent<DU_AI>().saldiriGucu * Time.deltaTime;
            }
            SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = savunmaGucu / savunmaGucuTam;
            // Setting birKereSavasti switches YuruDur to straight-line walking once the target is
            // gone.
            birKereSavasti = true;
        }
        if (savunmaGucu < 0 && !olduMu)
        {
           if(DusmanST!=null)
               DusmanST.GetComponent<DU_AI>().DostST = null;
            DusmanST = null;
            olduMu = true;
            StartCoroutine("OlumAnim");
            savasBasladi = false;
        }
        if (DusmanST == null)
        {
            // With kilicKalkti cleared, the next fight again waits 0.5 s before damage applies.
            kilicKalkti = false;
        }
    }
    #endregion
    #region KiliciKaldir
    IEnumerator KiliciKaldir()
    {
        yield return new WaitForSeconds(0.5f);
        kilicKalkti = true;
    }
    #endregion
    #region OlumAnim
    IEnumerator OlumAnim()
    {
        olduMu = true;
        // Removing the collider stops further trigger hits and pairings. The sound tier is 1 when
        // karakterDerece + 1 is up to 3, 2 for 4 to 7, and 3 above 7; for example, karakterDerece
        // 5 gives 6, which is tier 2.
        Destroy(collider);
        DostM.animation.Play("ol");
        SesYoneticisi.Instance.sesKilicBL = false;
        int sesDerece = 1;
        if (karakterDerece + 1 > 3)
        {
            sesDerece = 2;
        }
        if (karakterDerece + 1 > 7)
        {
            sesDerece = 3;
        }
        SesYoneticisi.Instance.SesDostOlme(sesDerece);
        OyunYoneticisi.Instance.dostListe.Remove(transform);
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
    IEnumerator DusmanGulleBeklet()
    {
        float bekle = Random.Range(0f, 1f);
        yield return new WaitForSeconds(bekle);
        StartCoroutine("OlumAnim");
        StopCoroutine("DusmanGulleBeklet");
    }
    void YapayZeka()
    {
    }
 #endregion
}
