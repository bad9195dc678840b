/*
 * Controls one enemy unit: each fixed step it walks or holds position, turns toward its target,
 * fights, follows a teleport sphere and recovers from freezing. Units with DUV false walk a curved
 * path toward the friendly exit point and are destroyed after 60 s, DUV units claim one of 12
 * shared defence-line slots on OyunYoneticisi and walk to it, and "dusmanB" units walk straight to
 * a fixed point. Sword contact in Savas and projectiles in OnTriggerEnter both lower savunmaGucu,
 * and the health bar shows it as a ratio of the starting value. At zero, OlumAnim releases shared
 * lists, the slot and the opponent's reference, then destroys the object.
 */
using UnityEngine;
using System.Collections;
using System;

public class DU_AI : MonoBehaviour
{
	public bool DUV; // dusman uzak mi ?
	public int karakterDerece;
	/// <summary>
	/// Path state for non-DUV units: rZ is the lateral amplitude, rA its sign, tX the starting x
	/// distance to the exit point, and mX, nX and fX are per-step working values.
	/// </summary>
	float rZ,rA,tX,mX,nX,fX;

	// Dusmanin hedefi olacak angel:
	public Transform DostST;
	public Transform dostCikisNoktasi;
	public Transform DusmanM;

	public SaglikCubuguSCR SaglikCubugu;

	public ParticleSystem parKan;

	// Aitn parasi:
	public GameObject altinPRF;

	public SkinnedMeshRenderer dusmanMAT;

	Vector3 duSavunmaNoktasi; // DU için yürüyteceði nokta
	int hangiSavunmaNoktasi; // DU için yürüyteceði nokta -numara

	// hiz - defansGucu
	public float hiz;
	int okcuDuvariniGecti;
	int okOldurmeHizi;
	// savunma kapasitesi:
	public float savunmaGucu;
	public float saldiriGucu;
	/// <summary>
	/// Full defence captured at the end of Start; the health bar ratio divides by it, so
	/// savunmaGucu must be final before Start ends.
	/// </summary>
	float savunmaGucuTam;
	float hizHesap;

	float balonGulleSaldiriGucu;
	float havanSaldiriGucu;

	public bool olduMu;
	public bool donduMu;

	[HideInInspector]
	int hangiSehirYuklendi;
	int okcuDerece;
	int okSaldiriGucu;
	int havanRadius;
	int balonGulleRadius;
	int havanDerece;
	int balonDerece;
	float gZ;

	bool doluMu;
	bool okcuHedefListeCikarBL;
	bool noktayaGeldi;
	bool durdu;
	bool olAnimBasladi;

	public bool savasBasladi;
	bool kilicKalkti;

	// eðer kürelere zaten çarpmýþsa:
	Collider buzKuresi;
	Collider isinlamaKuresi;
	bool isinCarpti;
	float isinFark;

	bool okCarpti;
	bool havanCarpti;
	bool gulleCarpti;

	float mesX;

	bool buyumeTezgahta;

	/// <summary>
	/// Walk target for "dusmanB" units and facing target for DUV units with no live opponent.
	/// </summary>
	Vector3 bossHedefNoktasi = new Vector3(-2f, 0f, 0f);

	void Start ()
	{
		SaglikCubugu.oran = 1f;

		if (!DUV)
		{
			dostCikisNoktasi = OyunYoneticisi.Instance.dostCikisNoktasi;

			rZ = UnityEngine.Random.Range(-2.5f, 2.5f);
			// The int overload excludes the maximum, so cYon is -10..9: ten negative and ten
			// non-negative values, giving rA = -1 or 1 with equal chance.
			int cYon = UnityEngine.Random.Range(-10, 10);		

			if (cYon < 0)
			{
				rA = -1f;
			}
			if (cYon >= 0)
			{
				rA = 1f;
			}

			// Starting distance; YurumeDurme divides by it, so a unit spawned at the exit point's
			// x would divide by zero.
			tX = Mathf.Abs(transform.position.x - dostCikisNoktasi.position.x);
		}
		else
		{
			StartCoroutine("duSavunmaHattiListeEkle");
		}
		
		
		balonGulleSaldiriGucu = Setting.balonGulleSaldiriGucu;
		havanSaldiriGucu = Setting.havanSaldiriGucu;
		hangiSehirYuklendi = OyunYoneticisi.Instance.hangiSehirYuklendi;

		// A stored level of 0 gives -1, which leaves okSaldiriGucu at 0 so arrows do no damage.
		okcuDerece = PlayerPrefs.GetInt("OkcuAcik") - 1;
		if (okcuDerece >= 0)
		{
			okSaldiriGucu = Setting.okSaldiriGucu[okcuDerece];
		}

		havanDerece = PlayerPrefs.GetInt("HavanAcik");
		balonDerece = PlayerPrefs.GetInt("BalonAcik");


		if (havanDerece > 0)
		{
			// Each radius comes from its own weapon's table, indexed by level minus one.
			havanRadius = Setting.havanRadius[havanDerece - 1];
		}
		if (balonDerece > 0)
		{
			balonGulleRadius = Setting.balonGulleRadius[balonDerece - 1];
		}


		if (tag == "dusmanB")
		{
			// Boss defence depends on the loaded city: city 2 gives 3*100+300 = 600, city 5 gives
			// the minimum 300.
			savunmaGucu = (Mathf.Abs(5 - hangiSehirYuklendi) * 100) + 300; // ortalama degerler
		}

		savunmaGucuTam =  savunmaGucu;
	}

	void FixedUpdate () 
	{
		
		if (!DUV && tag == "dusman")
		{
			YurumeDurme();
			HedefBak();
		}

		// Once noktayaGeldi turns true this block stops running, so YurumeDurmeV never clears it
		// again and the unit stays at its slot.
		if (!noktayaGeldi && DUV && tag == "dusman")
		{
			YurumeDurmeV();
			HedefBakV();
		}

		if (tag == "dusmanB")
		{
			YurumeDurmeB();
			HedefBak();
		}

		if (savasBasladi)
		{
			Savas();
		}

		if (!DUV)
		{
			Isinlama();		
		}

		BuzuCoz();

		gZ += Time.deltaTime;

		// gZ counts seconds since spawn; walking units that are still alive after 60 s are
		// removed.
		if (!DUV && gZ > 60f && tag == "dusman")
		{
			Destroy(gameObject);
		}

	}

	/// <summary>
	/// Waits 0.1 s, then claims the first free slot among 12 in duSavunmaHattiBL. doluMu stops
	/// later iterations from claiming a second slot. If every slot is taken, the unit walks to (18,
	/// 0, -1.5) and claims nothing.
	/// </summary>
	IEnumerator duSavunmaHattiListeEkle()
	{
		yield return new WaitForSeconds(0.1f);
		duSavunmaNoktasi = new Vector3(18f, 0f, -1.5f);
		for (int i=0; i<12; i++)
		{
			if (!OyunYoneticisi.Instance.duSavunmaHattiBL[i] && !doluMu)
			{
				doluMu = true;
				duSavunmaNoktasi = OyunYoneticisi.Instance.duSavunmaHattiVT[i];
				OyunYoneticisi.Instance.duSavunmaHattiBL[i] = true;
				hangiSavunmaNoktasi = i;
				
				OyunYoneticisi.Instance.duSavunmaHattiListe.Add(transform);
			}
		}
	}

	void YurumeDurme()
	{
		if (DostST == null)
		{
			// Eðer düþman savunma ile karþýlaþmadýysa:

			if (!olduMu && !donduMu)
			{
				mX = Mathf.Abs(transform.position.x - dostCikisNoktasi.position.x);
				nX = mX / tX;
				// fX = 4·nX·(1 − nX) is a parabola that is 0 when nX is 1 (spawn) or 0 (at the
				// exit x) and peaks at 1 halfway. Example: tX = 10, mX = 5 gives nX = 0.5, fX = 1,
				// so z = rZ·rA.
				fX = (( (nX * nX) - nX) * (-4f) );
				// x falls by 0.02 per fixed step while z follows the arc, so the unit bows
				// sideways and returns to z = 0 at the exit point's x.
				transform.position = new Vector3 (transform.position.x - 0.02f, 0, fX * rZ * rA);
				DusmanM.animation.Play("yuru");
				DusmanM.animation["yuru"].speed = 0.7f;
			}
		}

		if (DostST != null)
		{

			// Hedef dusmana çok yakýn olunca durmasý saðlanýyor:
			if (Mesafe(transform.position, DostST.position) > 1.1f)
			{
				DusmanM.animation.Stop();
			}

		}

		if (DostST == null)
		{
			DostST = null;
		}
		
		// After crossing x = 1.5 the unit leaves the archers' target list; the flag makes the
		// removal happen only once.
		if (transform.position.x < 1.5 && !okcuHedefListeCikarBL)
		{
			OyunYoneticisi.Instance.okcuHedefListe.Remove(transform);
			okcuHedefListeCikarBL = true;
		}
	}

	void YurumeDurmeB()
	{
		if (DostST == null)
		{
			
			// Eðer düþman savunma ile karþýlaþmadýysa:
			
			if (!olduMu && !donduMu)
			{
				transform.position = Vector3.MoveTowards(transform.position, bossHedefNoktasi, 0.01f);
				DusmanM.animation.Play("yuru");
				DusmanM.animation["yuru"].speed = 0.3f;
			}
		}
		
		if (DostST != null)
		{
			
			// Hedef dusmana çok yakýn olunca durmasý saðlanýyor:
			if (Mesafe(transform.position, DostST.position) > 1.1f)
			{
				DusmanM.animation.Stop();
			}
			
		}
		
		
		if (DostST == null)
		{
			DostST = null;
		}
		
		if (transform.position.x < 1.5 && !okcuHedefListeCikarBL)
		{
			OyunYoneticisi.Instance.okcuHedefListe.Remove(transform);
			okcuHedefListeCikarBL = true;
		}
	}

	void YurumeDurmeV()
	{

		if (DostST == null)
		{
			DostST = null;
		}


		// dusman hangi noktada yürüsün ?
		float duHA = Vector3.Distance(transform.position, duSavunmaNoktasi);

		// Eðer topu dost düþmanýný görmediyse:
		// Daha istenilen noktalara gelmedi ise:
		if (duHA > 0.1f)
		{
			noktayaGeldi = false;
		}
		else
		{
			noktayaGeldi = true;
		}

		// Moves 0.02 per step toward the claimed slot, but only while no opponent is assigned and
		// the unit is neither dead nor frozen.
		if (!noktayaGeldi && DostST == null && !olduMu && !donduMu)
		{
			DusmanM.animation.CrossFade("yuru", 0.2f);
			DusmanM.animation["yuru"].speed = 0.5f;
			transform.position = Vector3.MoveTowards(transform.position, duSavunmaNoktasi, 0.02f );		
		}

		// durdu makes sure the animation is stopped only once, on arrival.
		if (noktayaGeldi && !durdu)
		{
			DusmanM.animation.Stop();
			durdu = true;
		}

		if (DostST != null)
		{
			if (Mesafe(transform.position, DostST.position) > 1.1f)
			{
				DusmanM.animation.Stop();
			}
		}
	}

	void Savas()
	{
		// Eðer Hedef dusman hayatta ve yakýnýnda ise savaþsýn
		if (DostST != null && Mesafe(transform.position, DostST.position) < 1.1f && !olduMu)
		{
			// A frozen unit keeps its current pose instead of blending into the fight animation.
			if (!donduMu)
			{
				DusmanM.animation.CrossFade("savas", 0.1f);
			}
			
			DusmanM.animation["savas"].speed = 1f;
			
			// Restarted on every fighting step; kilicKalkti turns true 0.5 s after the first
			// start, so damage begins only after that delay.
			StartCoroutine("KiliciKaldir");

			if (savunmaGucu > 0 && DostST.tag == "dost" && kilicKalkti && !DostST.GetComponent<DO_AI>().olduMu)
			{
				// Damage is the opponent's saldiriGucu per second times the frame time; for
				// example, 50 per second at 0.02 s removes 1 point per step.
				savunmaGucu -= (DostST.GetComponent<DO_AI>().saldiriGucu * Time.deltaTime);
			}

			if (savunmaGucu > 0 && DostST.tag == "dostV" && kilicKalkti && !DostST.GetComponent<DV_AI>().olduMu)
			{
				savunmaGucu -= (DostST.GetComponent<DV_AI>().saldiriGucu * Time.deltaTime);
			}

			else if (savunmaGucu > 0 && DostST.tag == "dostV" && donduMu && !DostST.GetComponent<DV_AI>().olduMu)
			{
				savunmaGucu -= (DostST.GetComponent<DV_AI>().saldiriGucu * Time.deltaTime);
			}

			SesYoneticisi.Instance.sesKilicBL = true;

			SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = (savunmaGucu / savunmaGucuTam);


		}
		else if (DostST != null && Mesafe(transform.position, DostST.position) < 1.2f && !olduMu && tag == "dusmanB" )
		{

			if (!donduMu)
			{
				DusmanM.animation.CrossFade("savas", 0.25f);
			}
			
			DusmanM.animation["savas"].speed = 1f;

			SesYoneticisi.Instance.sesKilicBL = true;
			SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = (savunmaGucu / savunmaGucuTam);
		}



		// olAnimBasladi together with olduMu keeps the death coroutine from starting twice from
		// this path, and clearing savasBasladi stops further calls to Savas.
		if (savunmaGucu <= 0f && !olduMu && !olAnimBasladi)
		{
			olduMu = true;

			StartCoroutine("OlumAnim");
			olAnimBasladi = true;
			savasBasladi = false;
		}


		if (DostST == null && DUV && !noktayaGeldi)
		{
			StartCoroutine("DurmayaGecIE");
		}

		if (DostST == null && DUV)
		{
			StartCoroutine("DurmayaGecIE");
		}

		// Resetting the flag means the next fight again waits 0.5 s before damage starts.
		if (DostST == null)
		{
			kilicKalkti = false;
		}
	}



	/// <summary>
	/// Blends into the walk pose, then freezes it at speed 0 after 0.3 s, leaving an idle stance.
	/// </summary>
	IEnumerator DurmayaGecIE()
	{
		DusmanM.animation.CrossFade("yuru", 0.2f);
		yield return new WaitForSeconds(0.3f);
		DusmanM.animation["yuru"].speed = 0f;
		StopCoroutine("DurmayaGecIE");
	}

	IEnumerator KiliciKaldir()
	{
		yield return new WaitForSeconds(0.5f);
		kilicKalkti = true;
	}

	// Hedefe dönme:
	void HedefBak()
	{
		Vector3 relativePos;

		if (DostST != null && !olduMu && !donduMu)
		{
			relativePos = DostST.position;
		}
		else
		{
			// Bos kaleye
			relativePos = new Vector3(-3f, 0f, 0f);
		}
		
		// Only yaw is kept (x and z angles are zeroed), and the unit turns 20% of the remaining
		// angle each step, so turning is smooth.
		Vector3 rot = Quaternion.LookRotation(relativePos - transform.position).eulerAngles;
		rot.x = 0f;
		rot.z = 0f;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rot), 0.2f); 
	}

	void HedefBakV()
	{
		Vector3 relativePos;
		
		if (DostST != null && !olduMu && !donduMu)
		{
			relativePos = DostST.position;
		}
		else
		{
			relativePos = bossHedefNoktasi;
		}
		
		Vector3 rot = Quaternion.LookRotation(relativePos - transform.position).eulerAngles;
		rot.x = 0f;
		rot.z = 0f;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(rot), 0.2f); 
	}

	float Mesafe(Vector3 ben, Vector3 sen)
	{
		float mesafe = Vector3.Distance(ben, sen);
		return mesafe;
	}

	/// <summary>
	/// Callers check olduMu before starting this; setting it here at once blocks sword damage and
	/// other death triggers during the delay.
	/// </summary>
	public IEnumerator OlumAnim()
	{
		olduMu = true;
		OyunYoneticisi.Instance.okcuHedefListe.Remove(transform);
		
		// Arrow kills die at once; other deaths wait a random 0.2–0.7 s.
		if (!okCarpti)
		{
			float rZ = UnityEngine.Random.Range(0.2f, 0.7f);
			yield return new WaitForSeconds(rZ);
		}

		SesYoneticisi.Instance.sesKilicBL = false;
		SaglikCubugu.oran = -1f;

		// Removing the collider stops further trigger hits while the death animation plays.
		Destroy(gameObject.collider);

		DusmanM.animation.Play("ol");
		DusmanM.animation["ol"].speed = 1f;
		
		// Sound tier from karakterDerece: 0–3 gives 1, 4–7 gives 2, 8 and above gives 3.
		int sesDerece = 1;
		
		if (karakterDerece > 3)
		{
			sesDerece = 2;
		}
		
		if (karakterDerece > 7)
		{
			sesDerece = 3;
		}
		
		SesYoneticisi.Instance.SesDusmanOlme(sesDerece);
		SesYoneticisi.Instance.sesKilicBL = false;


		// Clears the opponent's reference to this unit so it stops fighting a dead enemy.
		if (DostST != null && DostST.tag == "dost")
		{
			DostST.GetComponent<DO_AI>().DusmanST = null;
		}
		
		
		else if (DostST != null && DostST.tag == "dostV")
		{
			DostST.GetComponent<DV_AI>().DusmanST = null;
		}
		DostST = null;


		if (tag == "dusmanB")
		{
			OyunYoneticisi.Instance.okcuHedefListe.Remove(transform);
			// When a boss dies, bossGeldi is cleared on every unit in savunmaHattiListe.
			for (int i=0; i<OyunYoneticisi.Instance.savunmaHattiListe.Count; i++)
			{
				OyunYoneticisi.Instance.savunmaHattiListe[i].GetComponent<DV_AI>().bossGeldi = false;
			}
		}


		if (DUV && doluMu)
		{
			OyunYoneticisi.Instance.duSavunmaHattiListe.Remove(transform);
			// Frees the claimed slot so a later unit can take it; this uses the index stored when
			// the slot was claimed. A unit that found every slot taken claimed none and frees none.
			OyunYoneticisi.Instance.duSavunmaHattiBL[hangiSavunmaNoktasi] = false;
		}

		yield return new WaitForSeconds(1.0f);
		StopCoroutine("OlumAnim");
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider carpan)
	{
		if (carpan.tag == "ok")
		{
			
			Destroy(carpan.gameObject);
			
			
			// Each arrow removes a fixed okSaldiriGucu, with no falloff; the arrow object is
			// destroyed first so it hits only once.
			savunmaGucu -= okSaldiriGucu;
			SaglikCubugu.oran = (savunmaGucu / savunmaGucuTam);

			
			if (savunmaGucu <= 0 && !olduMu)
			{
				okCarpti = true;
				StartCoroutine("OlumAnim");
			}
			
			
			SesYoneticisi.Instance.SesOkVurdu();
			StartCoroutine(OkRenk());
		}
		

		if (carpan.name == "buzKuresi")
		{
			StartCoroutine("Dondur");
			// The sphere's collider is kept so BuzuCoz can unfreeze the unit once that sphere is
			// destroyed.
			buzKuresi = carpan.collider;
			donduMu = true;
		}

		if (carpan.name == "isinlamaKuresi")
		{
			StartCoroutine("Dondur");
			isinlamaKuresi = carpan.collider;
			StartCoroutine("IsinBaslat");
			// Dropping the opponent ends any fight, since Savas needs a non-null DostST.
			DostST = null;
		}
		
		if (carpan.tag == "havan" && !havanCarpti)
		{
			// Blocks further damage from the same blast until HavanBeklet clears the flag after
			// 0.3 s.
			havanCarpti = true;

			// Damage falls linearly from full at the impact point to 0 at havanRadius and stays 0
			// beyond it, as for the balloon bomb. A radius of 0 makes the ratio infinite.
			mesX = Mathf.Abs( Vector3.Distance(transform.position, carpan.transform.position) / havanRadius );
			// Example: radius 4 and distance 1 give 0.25, so 0.75 of havanSaldiriGucu is applied;
			// at distance 5 the clamp gives 1 and no damage.
			mesX = Mathf.Abs(1f - Mathf.Clamp01(mesX));
			savunmaGucu -= havanSaldiriGucu * mesX;

			SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = (savunmaGucu / savunmaGucuTam);
			StartCoroutine("HavanBeklet");

			if (savunmaGucu <= 0f && !olduMu)
			{
				StartCoroutine("OlumAnim");
			}
		}
		
		if (carpan.tag == "balonGulle")
		{
			if (!gulleCarpti)
			{
				gulleCarpti = true;
				
				// Same linear falloff as the mortar, capped at 1: radius 4 and distance 2 apply
				// half of balonGulleSaldiriGucu.
				mesX = Mathf.Abs( Vector3.Distance(transform.position, carpan.transform.position) / balonGulleRadius );
				if (Mathf.Abs(mesX) > 1f)
				{
					mesX = 1f;
				}
				mesX = Mathf.Abs(1f - mesX);
				savunmaGucu -= balonGulleSaldiriGucu * mesX;
				
				SaglikCubugu.GetComponent<SaglikCubuguSCR>().oran = (savunmaGucu / savunmaGucuTam);
				StartCoroutine("BalonGulleBeklet");
				
				if (savunmaGucu <= 0f && !olduMu)
				{
					StartCoroutine("OlumAnim");
				}
			}

			if (savunmaGucu <= 0f && !olduMu)
			{
				StartCoroutine("OlumAnim");
			}
		}
		
	}

	public IEnumerator OkRenk()
	{
		float gecenZaman = 0f;
		
		while(gecenZaman < 0.3f)
		{
			gecenZaman += Time.deltaTime;
			
			// Adds the value from OyunYoneticisi.Instance.sIn to the red channel of a grey base
			// for 0.3 s after an arrow hit.
			float a = OyunYoneticisi.Instance.sIn(gecenZaman * 2f);
			
			dusmanMAT.material.SetColor("_Color", new Color(0.5f + a, 0.5f, 0.5f));
			
			yield return null;
			
		}
	}

	IEnumerator HavanBeklet()
	{
		yield return new WaitForSeconds(0.3f);
		havanCarpti = false;
		StopCoroutine("HavanBeklet");
	}

	IEnumerator BalonGulleBeklet()
	{
		yield return new WaitForSeconds(0.3f);
		gulleCarpti = false;
		StopCoroutine("BalonGulleBeklet");
	}

	IEnumerator IsinBaslat()
	{
		float isinlamaGec = UnityEngine.Random.Range(0f, 0.5f);
		yield return new WaitForSeconds(isinlamaGec);

		if (isinlamaKuresi != null)
		{
			// Records the x offset from the sphere after a random 0–0.5 s delay; Isinlama then
			// keeps that offset each step.
			isinFark = transform.position.x - isinlamaKuresi.transform.position.x;
			isinCarpti = true;
		}
		StopCoroutine("IsinBaslat");
	}

	void Isinlama()
	{
		if (isinCarpti && isinlamaKuresi != null && !donduMu)
		{
			// Only x follows the sphere; y and z stay as they are, and a frozen unit is not moved.
			transform.position = new Vector3( isinlamaKuresi.transform.position.x + isinFark, transform.position.y, transform.position.z );
		}
	}

	IEnumerator Dondur()
	{
		donduMu = true;
		DusmanM.animation.Stop();
		StopCoroutine("Dondur");
		yield return null;
	}

	void BuzuCoz()
	{
		// A walking unit thaws once its ice sphere object is gone and resumes the walk animation.
		if (donduMu && buzKuresi == null && !DUV)
		{
			donduMu = false;
			DusmanM.animation.Play("yuru");
		}

		// When the teleport sphere is gone, the unit stops following it and starts walking again.
		if (isinCarpti && isinlamaKuresi == null && !DUV && !donduMu)
		{
			isinCarpti = false;
			donduMu = false;
			DusmanM.animation.Play("yuru");
		}

		// Defence-line units thaw the same way, but without replaying the walk animation.
		if (donduMu && buzKuresi == null && DUV)
		{
			donduMu = false;
		}
	}

	IEnumerator KanAkit()
	{
		yield return new WaitForSeconds(0.3f);
	}
}
