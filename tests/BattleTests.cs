/*
 * xUnit tests that play the game through the Play base class: a test loads a city with saved key
 * and value pairs, advances time with Wait, sends messages and touches with Run, then checks
 * labels, sprites, active objects, played sounds and the static state on Oyun and Security. Wait
 * times add up, so changing one Wait shifts every later check in its test. Every test ends by
 * calling NoExceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// Passed to Load by tests that set ilkVurus to 1; only the fresh-save test below checks the
	/// pointer hints parmak0 and parmak2.
	/// </summary>
	static readonly (string, int) Returning = ("ilkVurus", 1);

	/// <summary>
	/// With no saved values, city 0 starts at 100,000 gold, 100 crystals and castles of 30, and the
	/// hint moves from parmak0 to parmak2 between 4 and 11 seconds in.
	/// </summary>
	[Fact]
	public void FreshSaveSetsUpCityZeroWithTutorialHints()
	{
		Load("sehir0");
		Wait(4);
		Assert.Equal("100,000", Text("altinLBL"));
		Assert.Equal("100", Text("kristalLBL"));
		Assert.Equal("Level: 0/2", Text("levelLBL"));
		Assert.Equal("Private", Text("rutbeLBL"));
		Assert.Equal("City: City 1", Text("sehirLBL"));
		Assert.Equal(30, Oyun.dostKaleTamRakam);
		Assert.Equal(30, Oyun.dusmanKaleTamRakam);
		Assert.Equal("dost1", Get<UISprite>("ikon0").spriteName);
		Assert.Equal("dost2", Get<UISprite>("ikonAlt1").spriteName);
		Assert.True(Get<UISprite>("komutanFoto0").enabled);
		Assert.True(Find("BalonBtn").activeInHierarchy);
		Assert.False(Find("IsinlamaBtn").activeInHierarchy);
		Assert.False(Find("Dost02Btn").activeInHierarchy);
		Assert.True(Find("kale01").activeInHierarchy);
		Assert.False(Find("dusmanTop").activeInHierarchy);
		Assert.True(Find("parmak0").activeInHierarchy);
		Wait(7);
		Assert.False(Find("parmak0").activeInHierarchy);
		Assert.True(Find("parmak2").activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("BalonAcik"));
		NoExceptions();
	}

	/// <summary>
	/// The coin count set before Load shows with a thousands separator, and OkcuAcik 2 shows the
	/// second archer building but not the third.
	/// </summary>
	[Fact]
	public void SavedRankCityAndWeaponLevelsChangeWhatShows()
	{
		Security.userCoin = 5000;
		Load("sehir5", Returning, ("ilkSehirFethedildi", 1), ("rutbeINT", 8), ("HavanAcik", 2), ("IsinlamaAcik", 1), ("OkcuAcik", 2), ("DostKaleAcik", 1));
		Wait(1);
		Assert.Equal("5,000", Text("altinLBL"));
		Assert.Equal("Major General", Text("rutbeLBL"));
		Assert.Equal("City: City 6", Text("sehirLBL"));
		Assert.Equal("Level: 0/3", Text("levelLBL"));
		Assert.Equal("dost7", Get<UISprite>("ikon0").spriteName);
		Assert.Equal("dost5", Get<UISprite>("ikon1").spriteName);
		Assert.True(Find("HavanBtn").activeInHierarchy && Find("IsinlamaBtn").activeInHierarchy && Find("Dost02Btn").activeInHierarchy);
		Assert.False(Find("DondurucuBtn").activeInHierarchy || Find("BalonBtn").activeInHierarchy);
		Assert.True(Find("binaIsin01").activeInHierarchy && Find("binaOkcu02").activeInHierarchy && Find("kale02").activeInHierarchy);
		Assert.False(Find("binaOkcu03").activeInHierarchy);
		Assert.True(Find("DusmanKale03").activeInHierarchy);
		Assert.True(Find("dusmanTop").activeInHierarchy);
		Assert.Equal(8, PlayerPrefs.GetInt("rutbeINT"));
		NoExceptions();
	}

	/// <summary>
	/// Orders cost 10 and 20: seven first orders take 1000 only to 940, so six were paid and
	/// queued, and three second orders take 940 to 900, so two. The first units appear between 5.6
	/// and 6.6 seconds in.
	/// </summary>
	[Fact]
	public void OrdersArePaidQueuedUpToTheCapAndBuilt()
	{
		Security.userCoin = 1000;
		Load("sehir0", Returning, ("DostKaleAcik", 1));
		Wait(0.1f);
		for (int i = 0; i < 7; i++) Run("send zAna StartDost01Uret");
		Assert.Equal(940, Security.userCoin);
		Assert.Equal("6", Text("siparis0"));
		for (int i = 0; i < 3; i++) Run("send zAna StartDost02Uret");
		Assert.Equal(900, Security.userCoin);
		Assert.Equal("2", Text("siparis1"));
		Wait(5.5f);
		Assert.Equal(0, Count("dost"));
		Wait(1);
		Assert.Equal(1, Count("dost"));
		Assert.Equal(1, Count("dostV"));
		Assert.Equal("5", Text("siparis0"));
		Assert.True(Played("dostDogdu"));
		var asker = GameObject.FindGameObjectWithTag("dost");
		Assert.StartsWith("DOST_", asker.name);
		Assert.Equal("silinecekAskerTG", asker.transform.parent.tag);
		Wait(8);
		var savunma = GameObject.FindGameObjectsWithTag("dostV");
		Assert.Equal(2, savunma.Length);
		Assert.Equal(2, Oyun.savunmaHattiListe.Count);
		Assert.True(Vector3.Distance(new Vector3(3, 0, 0.5f), savunma[0].transform.position) <= 0.1f);

		// An order of 10 with only 5 coins is refused and takes nothing.
		Security.userCoin = 5;
		Run("send zAna StartDost01Uret");
		Assert.Equal(5, Security.userCoin);
		NoExceptions();
	}

	/// <summary>
	/// Of three orders placed around a stop and a restart, one unit is built by 6.7 seconds and two
	/// stay queued.
	/// </summary>
	[Fact]
	public void ProductionResumedWithQueuedOrdersBuildsOneAtATime()
	{
		Load("sehir0", Returning);
		Wait(0.1f);
		Run("send zAna StartDost01Uret");
		Run("send zAna StartDost01Uret");
		Run("send zAna SiparisDurdur");
		Run("send zAna SiparisBaslat");
		Run("send zAna StartDost01Uret");
		Wait(6.6f);
		Assert.Equal(1, Count("dost"));
		Assert.Equal("2", Text("siparis0"));
		NoExceptions();
	}
}

public class WaveTests : Play
{
	static DU_AI[] Enemies(bool savunma) { return Object.FindObjectsOfType<DU_AI>().Where(d => d.DUV == savunma && d.tag == "dusman").ToArray(); }

	/// <summary>
	/// City 5 timeline: the yagmaci animation by 25 seconds, one flyer by 46 and one dusmanB by 61,
	/// with two DUV enemies matching duSavunmaHattiListe.
	/// </summary>
	[Fact]
	public void EnemyWavesFollowTheCityTables()
	{
		Load("sehir5");
		Wait(25);
		Assert.True(Find("yagmaciPRF").animation.IsPlaying("yagmaci"));
		Wait(21);
		Assert.Equal(1, Count("ucan"));
		Wait(15);
		Assert.Equal(1, Count("dusmanB"));
		Assert.True(Played("bossDogdu") && Played("dusmanDogdu") && Played("ucan"));
		Assert.NotEmpty(Enemies(false));
		Assert.Equal(2, Enemies(true).Length);
		Assert.Equal(2, Oyun.duSavunmaHattiListe.Count);
		Assert.All(GameObject.FindGameObjectsWithTag("dusman").Concat(GameObject.FindGameObjectsWithTag("dusmanB")), g =>
		{
			Assert.StartsWith("DUSMAN_", g.name);
			Assert.Equal("silinecekAskerTG", g.transform.parent.tag);
		});
		NoExceptions();
	}

	/// <summary>
	/// City 0 sends one attacker by 10.1 seconds, near x 22, and by 61.1 seconds one flyer but no
	/// dusmanB and no DUV enemies.
	/// </summary>
	[Fact]
	public void CityZeroSendsOnlyAttackersAndFlyers()
	{
		Load("sehir0");
		Wait(10.1f);
		var first = Enemies(false).Single();
		Assert.InRange(first.transform.position.x, 21.5f, 22f);
		Wait(51);
		Assert.Equal(1, Count("ucan"));
		Assert.Equal(0, Count("dusmanB"));
		Assert.Empty(Enemies(true));
		Assert.False(Find("yagmaciPRF").animation.isPlaying);
		NoExceptions();
	}
}

public class MeleeTests : Play
{
	/// <summary>
	/// Over one second of the fight each side loses the other's saldiriGucu within 0.5; by 8.2
	/// seconds the enemy compares equal to null and the soldier's DusmanST is cleared.
	/// </summary>
	[Fact]
	public void SoldierAndEnemyPairFightAtEachOthersRateAndOneDies()
	{
		Load("sehir0", ("ilkVurus", 1));
		Wait(0.1f);
		var dost = Spawn("DO_01_S", 8).GetComponent<DO_AI>();
		var dusman = Spawn("DU_01_S", 9.5f).GetComponent<DU_AI>();
		Wait(0.1f);
		Assert.Equal(dost.transform, dusman.DostST);
		Assert.Equal(dusman.transform, dost.DusmanST);
		Wait(2);
		float dostCan = dost.savunmaGucu, dusmanCan = dusman.savunmaGucu;
		Assert.True(dostCan < 25 && dusmanCan < 25);
		Wait(1);
		Assert.InRange(dostCan - dost.savunmaGucu, dusman.saldiriGucu - 0.5f, dusman.saldiriGucu + 0.5f);
		Assert.InRange(dusmanCan - dusman.savunmaGucu, dost.saldiriGucu - 0.5f, dost.saldiriGucu + 0.5f);
		Wait(5);
		Assert.True(dusman == null);
		Assert.True(dost != null && dost.DusmanST == null);
		Assert.True(Played("dusmanOlme"));
		NoExceptions();
	}

	/// <summary>
	/// Units reaching a castle vanish and lower it: the enemy castle reads 25, ours 26 after the
	/// enemy and 21 after the flyer, filling the health sprites to 25/30 and 21/30.
	/// </summary>
	[Fact]
	public void CastlesLoseTheStrengthOfWhatReachesThem()
	{
		Load("sehir0", ("ilkVurus", 1));
		Wait(0.1f);
		var dost = Spawn("DO_01_S", 19.7f);
		Wait(0.1f);
		Assert.Equal(25, Oyun.dusmanKaleMevcutDurum);
		Assert.Equal(25f / 30, Get<UISprite>("dusmanKaleSaglik").fillAmount, 3);
		Assert.True(dost == null);
		Assert.Empty(Oyun.dostListe);

		Spawn("DU_01_S", 0.3f);
		Wait(0.1f);
		Assert.Equal(26, Oyun.dostKaleMevcutDurum);
		Spawn("UC_PR_01", -2.9f, 3);
		Wait(0.1f);
		Assert.Equal(21, Oyun.dostKaleMevcutDurum);
		Assert.Equal(21f / 30, Get<UISprite>("dostKaleSaglik").fillAmount, 3);
		Assert.Equal(0, Count("dusman") + Count("ucan"));
		NoExceptions();
	}
}

public class ArcherTests : Play
{
	/// <summary>
	/// The enemy joins Oyun.okcuHedefListe by 1.6 seconds, is hurt by 3.1, and leaves the list once
	/// it is dead by 13.1.
	/// </summary>
	[Fact]
	public void ArchersShootEnemiesEnteringTheirWallAndDropThemWhenGone()
	{
		Load("sehir0", ("ilkVurus", 1), ("OkcuAcik", 1));
		Wait(0.1f);
		var dusman = Spawn("DU_01_S", 13).GetComponent<DU_AI>();
		Wait(1.5f);
		Assert.Contains(dusman.transform, Oyun.okcuHedefListe);
		Wait(1.5f);
		Assert.True(dusman.savunmaGucu < 25);
		Assert.True(Played("okVurdu"));
		// One firing loop turns the archer a twentieth of the way to its target each frame.
		var okcu = Find("okcu").transform;
		okcu.rotation = Quaternion.identity;
		Wait(1 / 60f);
		Assert.InRange(okcu.eulerAngles.y, 1, 6);
		Wait(10);
		Assert.True(dusman == null);
		Assert.Empty(Oyun.okcuHedefListe);
		NoExceptions();
	}
}

public class CannonTests : Play
{
	/// <summary>
	/// The one non-kinematic DusmanGulle is the flying shell; it joins the archers' targets, and
	/// its blast leaves the defender between 45 and 49.9 strength.
	/// </summary>
	[Fact]
	public void CannonFiresAtOurUnitsAndTheShellHurtsByDistance()
	{
		Load("sehir1", ("ilkVurus", 1));
		Wait(0.1f);
		var savunma = Spawn("DO_02_V", 3).GetComponent<DV_AI>();
		Wait(20.5f);
		Assert.Equal("topAtisAnim", Find("dusmanTop").animation.lastPlayed);
		var gulle = Object.FindObjectsOfType<DusmanGulle>().Single(g => g.GetComponent<Rigidbody>().isKinematic == false);
		Assert.Contains(gulle.transform, Oyun.okcuHedefListe);
		Wait(4);
		Assert.True(gulle == null);
		Assert.Equal("depremAnim", Oyun.cameraAnim.lastPlayed);
		Assert.True(Played("bomba"));
		Assert.InRange(savunma.savunmaGucu, 45, 49.9f);
		NoExceptions();
	}

	/// <summary>
	/// With a full line of three defenders, the shell is first in Oyun.okcuHedefListe and listed
	/// once, ahead of the enemy still there.
	/// </summary>
	[Fact]
	public void AShellBeforeAFullLineIsTheArchersFirstTargetAndKillsSoldiersOnce()
	{
		Load("sehir1", ("ilkVurus", 1), ("OkcuAcik", 1));
		Wait(0.1f);
		var hat = Enumerable.Range(0, 3).Select(i => Spawn("DO_02_V", 3).GetComponent<DV_AI>()).ToArray();
		Wait(18.5f);
		var dusman = Spawn("DU_01_S", 13).transform;
		Wait(1.5f);
		Assert.Contains(dusman, Oyun.okcuHedefListe);
		Wait(0.5f);
		var gulle = Oyun.okcuHedefListe[0];
		Assert.Equal("dusmanGulle", gulle.tag);
		Assert.Single(Oyun.okcuHedefListe, t => t == gulle);
		Assert.Contains(dusman, Oyun.okcuHedefListe);

		// At 0.01 strength any blast kills, so the check is that every defender at or below zero
		// is marked olduMu.
		foreach (var s in hat) s.savunmaGucu = 0.01f;
		while (gulle != null) Wait(0.05f);
		Wait(0.35f);
		Assert.Contains(hat, s => s.savunmaGucu <= 0);
		Assert.All(hat.Where(s => s.savunmaGucu <= 0), s => Assert.True(s.olduMu));
		NoExceptions();
	}
}

public class BattleSoundTests : Play
{
	/// <summary>
	/// Hides the base Count: counts soundLog entries that start with the clip name.
	/// </summary>
	static int Count(string clip) { return Engine.soundLog.Count(s => s.StartsWith(clip)); }

	/// <summary>
	/// The kilic sound repeats during the fight and adds no entries over 2 seconds after our
	/// soldier dies once; a later DO_11_S gives one dusmanOlme2.
	/// </summary>
	[Fact]
	public void SpawnsFightsAndDeathsPlayTheirClipsAndTheSwordLoopsWhileFighting()
	{
		Load("sehir0");
		Wait(0.1f);
		Assert.True(Played("anaMuzik"));
		Spawn("DU_09_S", 9.5f);
		Spawn("DO_01_S", 8);
		Wait(2);
		Assert.True(Count("kilic") >= 2);
		Wait(2);
		Assert.Equal(1, Count("dostOlme0"));
		int kilic = Count("kilic");
		Wait(2);
		Assert.Equal(kilic, Count("kilic"));
		Spawn("DO_11_S", 9);
		Wait(12);
		Assert.Equal(1, Count("dusmanOlme2"));
		NoExceptions();
	}
}

public class BattleCameraTests : Play
{
	[Fact]
	public void OneFingerPansAndTiltsTwoFingersZoomAndAimingLocksTheCamera()
	{
		Load("sehir0");
		Wait(0.1f);
		var rig = Find("kameraContainer").transform;
		// Fingers spread from 280 to 680 pixels apart; the zoom's local z is expected at 0.3125 ×
		// 9 ≈ 2.81.
		Run("touch began 500 360 780 360");
		Run("touch moved 300 360 980 360");
		Run("touch ended 300 360 980 360");
		Wait(0.2f);
		Assert.Equal(0.3125f * 9, Find("zoom").transform.localPosition.z, 2);
		// A drag of 320 pixels left with y falling by 160 puts the rig at x 11.25, y 1.625 and
		// tilt 20 + 160/720 × 60 ≈ 33.3 degrees.
		Run("touch began 640 360");
		Run("touch moved 320 200");
		Run("touch ended 320 200");
		Wait(0.2f);
		Assert.Equal(11.25f, rig.position.x, 2);
		Assert.Equal(2 - 0.3125f * 1.2f, rig.position.y, 2);
		Assert.Equal(20 + 160f / 720 * 60, rig.eulerAngles.x, 1);

		// At that rate a 240-pixel upward drag would give about 13.3 degrees, but the tilt stops
		// at 20.
		Run("touch began 640 360");
		Run("touch moved 640 600");
		Run("touch ended 640 600");
		Wait(0.2f);
		Assert.Equal(20, rig.eulerAngles.x, 1);

		// After HedefAlaniGoster the rig reads x 10 and zoom 0, and the drag leaves the tilt at
		// 20.
		Run("send zAna HedefAlaniGoster");
		Run("touch began 640 360");
		Run("touch moved 640 100");
		Run("touch ended 640 100");
		Wait(0.2f);
		Assert.Equal(10, rig.position.x, 2);
		Assert.Equal(0, Find("zoom").transform.localPosition.z, 2);
		Assert.Equal(20, rig.eulerAngles.x, 1);
		NoExceptions();
	}
}
