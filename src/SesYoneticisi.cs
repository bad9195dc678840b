/*
 * Plays battle sounds through the AudioSource on its own object. Start loops the main music and
 * starts a coroutine that plays the sword clip every half second while sesKilicBL is true. Each
 * public Ses method plays one clip as a one-shot, so clips can overlap. Instance returns the
 * component whose Awake ran last, or makes a new object carrying one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Battle sound manager on the sesAna object: plays each event's clip on its AudioSource, loops the
/// sword clash while sesKilicBL is set, and plays the battle music.
/// </summary>
public class SesYoneticisi : MonoBehaviour {

	static SesYoneticisi instance = null;

	public static SesYoneticisi Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("SesYoneticisiI").AddComponent<SesYoneticisi>();
			}
			return instance;
		}
	}

	public bool sesKilicBL;

	public AudioClip anaMuzik, kilic, dostDogdu, dusmanDogdu, bossDogdu, ejder, ucan, isinlama, dondurucu, havan, roketHava, bomba, okVurdu, dusmanGirdi, zafer, yenilgi;
	// Death sounds by rank group 1..3.
	public AudioClip[] dusmanOlme = new AudioClip[3], dostOlme = new AudioClip[3];

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		SesAnaMuzik();
		StartCoroutine("SesKilic");
	}

	IEnumerator SesKilic()
	{
		while (true)
		{
			if (sesKilicBL)
			{
				Cal(kilic);
			}
			// The wait runs even while the flag is off, so a clash starts at most half a second
			// after sesKilicBL is set.
			yield return new WaitForSeconds(0.5f);
		}
	}

	void Cal(AudioClip ses)
	{
		if (audio != null)
		{
			audio.PlayOneShot(ses);
		}
	}

	public void SesAnaMuzik()
	{
		audio.clip = anaMuzik;
		audio.loop = true;
		audio.Play();
	}

	public void SesDostDogdu() { Cal(dostDogdu); }
	public void SesDusmanDogdu() { Cal(dusmanDogdu); }
	public void SesBossDogdu() { Cal(bossDogdu); }
	public void SesEjder() { Cal(ejder); }
	public void SesUcan() { Cal(ucan); }
	public void SesIsinlama() { Cal(isinlama); }
	public void SesDondurucu() { Cal(dondurucu); }
	public void SesHavan() { Cal(havan); }
	public void SesRoketHava() { Cal(roketHava); }
	public void SesBomba() { Cal(bomba); }
	public void SesOkVurdu() { Cal(okVurdu); }
	public void SesDusmanGirdi() { Cal(dusmanGirdi); }
	/// <summary>
	/// derece runs from 1 to 3: derece 2 plays element 1.
	/// </summary>
	public void SesDusmanOlme(int derece) { Cal(dusmanOlme[derece - 1]); }
	public void SesDostOlme(int derece) { Cal(dostOlme[derece - 1]); }
	public void SesZafer() { Cal(zafer); }
	public void SesYenilgi() { Cal(yenilgi); }
}
