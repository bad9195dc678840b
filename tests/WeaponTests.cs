/*
 * Tests the balloon, mortar, teleport beam and freezer in battle. Each weapon is fired through
 * Fire, which shows the target area, clicks a screen point to place it and then hides it with the
 * weapon's button name. Drop releases a shell directly instead. Waits let each weapon charge
 * before firing, and the checks read gold, enemy defence, sounds and surviving objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
	// Screen points whose rays meet the ground near x 17 and x 8.
	const string Uzak = "1030 468", Yakin = "529 468";

	void Fire(string at, string button)
	{
		// Down, move and up at one point place the marker there. Hiding the area with a button
		// name is what fires that weapon and charges its price.
		Run("send zAna HedefAlaniGoster");
		Run("mouse " + at + " down");
		Run("mouse " + at + " move");
		Run("mouse " + at + " up");
		Run("send zAna HedefAlaniGizle " + button);
	}

	/// <summary>A shell from the game's own template, put just above the ground so it goes off at once.</summary>
	static void Drop(GameObject sablon, float x)
	{
		var g = (GameObject)Object.Instantiate(sablon, new Vector3(x, 0.4f, 0), Quaternion.identity);
		g.SetActive(true);
		g.collider.enabled = true;
	}

	[Fact]
	public void BombsHurtOnlyWithinTheirRadiusAndKillOnce()
	{
		Load("sehir0", ("ilkVurus", 1), ("HavanAcik", 1), ("BalonAcik", 1));
		Wait(0.1f);
		var yakin = Spawn("DU_01_S", 12).GetComponent<DU_AI>();
		var uzak = Spawn("DU_01_S", 18).GetComponent<DU_AI>();
		// A shell dropped at x 12 cuts the near enemy's defence from 25 to between 15 and 20. The
		// enemy 6 units away keeps 25.
		Drop(Find("havanGulle"), 12);
		Wait(0.1f);
		Assert.InRange(yakin.savunmaGucu, 15, 20);
		Assert.Equal(25, uzak.savunmaGucu);

		// With defence at 1, the balloon's bomb is fatal, and exactly one dusmanOlme sound shows
		// the death ran once.
		yakin.savunmaGucu = 1;
		Drop(((GameObject)Resources.Load("balon01")).GetComponent<BalonHareket>().gullePRF, yakin.transform.position.x);
		Wait(2);
		Assert.True(yakin == null);
		Assert.Equal(1, Engine.soundLog.Count(s => s.StartsWith("dusmanOlme")));
		NoExceptions();
	}

	[Fact]
	public void BalloonIsAimedPaidAndBombsNearTheTarget()
	{
		Load("sehir0");
		Wait(17.5f);
		// The balloon bar is half full at 17.5 s and full by 35.5 s.
		Assert.InRange(Get<UISprite>("BalonSPR").fillAmount, 0.45f, 0.55f);
		var hedef = Spawn("DU_02_V", 22).GetComponent<DU_AI>();
		Wait(18);
		Assert.Equal(1, Get<UISprite>("BalonSPR").fillAmount);
		int altin = Security.userCoin;
		Run("send zAna HedefAlaniGoster");
		Run("mouse " + Uzak + " down");
		Assert.True(Find("hedefAlani").renderer.enabled);
		Assert.InRange(Find("hedefAlani").transform.position.x, 15, 18);
		Run("mouse " + Uzak + " up");
		Run("send zAna HedefAlaniGizle BalonBtn");
		Assert.False(Find("hedefAlani").renderer.enabled);
		// A launch costs 100 gold and creates one balloon. Within 12 s it bombs near x 17, shaking
		// the camera and hurting the enemy at x 22.
		Assert.Equal(altin - 100, Security.userCoin);
		Assert.Single(Object.FindObjectsOfType<BalonHareket>());
		Wait(12);
		Assert.True(Played("bomba"));
		Assert.Equal("depremAnim", Oyun.cameraAnim.lastPlayed);
		Assert.True(hedef.savunmaGucu < 30);
		Assert.True(Get<UISprite>("BalonSPR").fillAmount < 0.5f);
		NoExceptions();
	}

	[Fact]
	public void WeaponsChargeOnlyWhenReadyAndAffordable()
	{
		Load("sehir0");
		Wait(0.1f);
		int altin = Security.userCoin;
		// At 0.1 s the balloon is not charged, so firing costs nothing. At 36 s it is charged, but
		// 50 gold is below its 100 price.
		Fire(Yakin, "BalonBtn");
		Assert.Equal(altin, Security.userCoin);
		Wait(36);
		Security.userCoin = 50;
		Fire(Yakin, "BalonBtn");
		Assert.Equal(50, Security.userCoin);
		Assert.Empty(Object.FindObjectsOfType<BalonHareket>());
		NoExceptions();
	}

	[Fact]
	public void TeleportBeamCarriesEnemiesAway()
	{
		Load("sehir0", ("ilkVurus", 1), ("IsinlamaAcik", 1), ("BalonAcik", 1));
		Security.userCoin = 1000;
		Wait(25.2f);
		var dusman = Spawn("DU_01_S", 9);
		Fire(Yakin, "IsinlamaBtn");
		// The beam costs 100 gold. Within 2.5 s it has moved the enemy from x 9 past 10.5, and no
		// IsinlamaSCR still holds isinlamaAna.
		Assert.Equal(900, Security.userCoin);
		Assert.True(Played("isinlama"));
		Wait(2.5f);
		Assert.True(dusman.transform.position.x > 10.5f);
		Assert.DoesNotContain(Object.FindObjectsOfType<IsinlamaSCR>(), s => s.isinlamaAna != null);
		NoExceptions();
	}

	[Fact]
	public void FreezerStopsEnemiesForItsTime()
	{
		Load("sehir0", ("ilkVurus", 1), ("DondurucuAcik", 1), ("BalonAcik", 1));
		Security.userCoin = 1000;
		Wait(30.2f);
		var dusman = Spawn("DU_01_S", 9).GetComponent<DU_AI>();
		Fire(Yakin, "DondurucuBtn");
		// The freezer costs 75 gold. The enemy keeps the same x for 3 s, then moves toward smaller
		// x once it thaws.
		Assert.Equal(925, Security.userCoin);
		Wait(0.5f);
		Assert.True(dusman.donduMu);
		float x = dusman.transform.position.x;
		Wait(3);
		Assert.Equal(x, dusman.transform.position.x);
		Wait(2.5f);
		Assert.False(dusman.donduMu);
		Assert.True(dusman.transform.position.x < x);
		NoExceptions();
	}

	[Fact]
	public void MortarFiresOneShellALevelAtTheTarget()
	{
		Load("sehir0", ("ilkVurus", 1), ("HavanAcik", 2), ("BalonAcik", 1));
		Security.userCoin = 1000;
		var hedef = Spawn("DU_02_V", 22).GetComponent<DU_AI>();
		Wait(20.2f);
		Fire(Uzak, "HavanBtn");
		// Mortar level 2 costs 125 gold and launches two shells, counted as Havan objects whose
		// Rigidbody is no longer kinematic.
		Assert.Equal(875, Security.userCoin);
		Wait(1.5f);
		Assert.Equal(2, Object.FindObjectsOfType<Havan>().Count(h => !h.GetComponent<Rigidbody>().isKinematic));
		Wait(4);
		Assert.True(Played("bomba"));
		Assert.True(hedef.savunmaGucu < 30);
		NoExceptions();
	}
}
