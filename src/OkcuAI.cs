/*
 * Aims and fires arrows for an object named "okcuDuvari", using a target list shared on
 * OyunYoneticisi.Instance. Triggers add entering enemies to that list. OkcuHedefBelirle runs every
 * second: it prunes destroyed entries, picks a random target into dusmanST and restarts OkAtisIE.
 * OkAtisIE runs once per frame while the list is non-empty, turning okcuMesh, playing "okAt01" and
 * releasing one arrow per animation cycle.
 */
using UnityEngine;
using System.Collections;

public class OkcuAI : MonoBehaviour
{

    public Transform okcuMesh;
    public Transform okPrf;
    public Transform okCikis;
    public Transform dusmanGulleHavada;
    public Transform dusmanST;
    private Vector3 dusmanSTPos;
    private bool okCikti;
    private string duvarinAdi;
    private int a;


    // Use this for initialization
    void Start()
    {

        // The trigger handler and the firing loop act only when this name is "okcuDuvari".
        duvarinAdi = gameObject.name;
        StartCoroutine("OkcuHedefBelirle");
        // This is the aim point until a target transform has been assigned.
        dusmanSTPos = new Vector3(20, 0, 0);
        okcuMesh.animation.Stop();
    }

    void OnTriggerEnter(Collider carpan)
    {
        // Because && binds tighter than ||, each tag alternative needs the name check. The
        // coroutine is stopped and started by string, which works because it was started by the
        // same string.
        if (carpan.tag == "dusmanB" && duvarinAdi == "okcuDuvari" || carpan.tag == "dusman" && duvarinAdi == "okcuDuvari" || carpan.tag == "ucan" && duvarinAdi == "okcuDuvari")
        {
            OyunYoneticisi.Instance.okcuHedefListe.Add(carpan.transform);
            StopCoroutine("OkAtisIE");
            StartCoroutine("OkAtisIE");
        }



        // A flying enemy moves to slot 0 once more than two defence lines exist; the target there
        // stays listed.
        if (carpan.tag == "ucan" && duvarinAdi == "okcuDuvari" && OyunYoneticisi.Instance.savunmaHattiListe.Count > 2)
        {
            if (OyunYoneticisi.Instance.okcuHedefListe.Count == 0)
                OyunYoneticisi.Instance.okcuHedefListe.Add(carpan.transform);

            if (OyunYoneticisi.Instance.okcuHedefListe.Count > 0)
            {
                OyunYoneticisi.Instance.okcuHedefListe.Remove(carpan.transform);
                OyunYoneticisi.Instance.okcuHedefListe.Insert(0, carpan.transform);
            }
        }
    }

    IEnumerator OkAtisIE()
    {
        {

            if (duvarinAdi == "okcuDuvari")
            {
                // Each pass yields one frame. The loop ends as soon as the shared list is empty.
                // If dusmanST has been destroyed, the last copied position is still aimed at.
                while (OyunYoneticisi.Instance.okcuHedefListe.Count > 0)
                {
                    if (dusmanST != null)
                        dusmanSTPos = dusmanST.position;
                    Quaternion rot = Quaternion.LookRotation(dusmanSTPos - okcuMesh.transform.position);
                    // Each frame covers only a fraction of the remaining angle, about 5% at 60 fps
                    // (deltaTime 0.0167 × 3).
                    okcuMesh.transform.rotation = Quaternion.Slerp(okcuMesh.transform.rotation, rot, Time.deltaTime * 3f);


                    okcuMesh.animation.Play("okAt01");
                    // okCikti lets only one arrow spawn per cycle, at the first frame past 60% of
                    // the animation.
                    if (okcuMesh.animation["okAt01"].normalizedTime > 0.6f && !okCikti)
                    {
                        GameObject yeniOk = Instantiate(okPrf.gameObject, okCikis.position, transform.rotation) as GameObject;
                        yeniOk.GetComponent<OkHareket>().okcuMesh = okcuMesh;
                        // OkHareket moves along local forward, so this facing sets the arrow's
                        // flight line toward the target point.
                        yeniOk.transform.LookAt(dusmanSTPos);
                        yeniOk.gameObject.SetActive(true);
                        okCikti = true;
                    }
                    // Rewinding just before the end and clearing okCikti starts the next cycle,
                    // which may fire again.
                    if (okcuMesh.animation["okAt01"].normalizedTime > 0.96f)
                    {
                        okcuMesh.animation["okAt01"].normalizedTime = 0f;
                        okcuMesh.animation.Play("okAt01");
                        okCikti = false;
                    }
                    yield return null;
                }
                StopCoroutine("OkAtisIE");
            }
        }
    }

    public void StartOkAtis()
    {


    }

    IEnumerator OkcuHedefBelirle()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            // After RemoveAt the index steps back and the bound is re-read, so the shifted element
            // is checked. With [null, t1], index 0 is removed, i returns to 0, a becomes 1 and t1
            // is checked.
            a = OyunYoneticisi.Instance.okcuHedefListe.Count;
            for (int i = 0; i < a; i++)
            {
                Transform t = OyunYoneticisi.Instance.okcuHedefListe[i];
                if (t == null)
                    OyunYoneticisi.Instance.okcuHedefListe.RemoveAt(i--);
                a = OyunYoneticisi.Instance.okcuHedefListe.Count;

            }
            a = OyunYoneticisi.Instance.okcuHedefListe.Count;
            // The integer max is exclusive, so r falls in 0..a-1. When a is 0, r is 0 and goes
            // unused.
            int r = Random.Range(0, a);
            if (a > 0)
            {
                if (a > 0)
                {
                    dusmanST = OyunYoneticisi.Instance.okcuHedefListe[r];
                }
                else
                {
                    dusmanST = OyunYoneticisi.Instance.okcuHedefListe[0];
                }
                // The running firing loop is replaced, so only one turns and fires the archer.
                if (a > 0)
                {
                    StopCoroutine("OkAtisIE");
                    StartCoroutine("OkAtisIE");
                }


            }
            // An empty list stops the archer animation and any firing loop.
            if (a == 0)
            {

                okcuMesh.animation.Stop();
                StopCoroutine("OkAtisIE");
            }

        }
    }
}
