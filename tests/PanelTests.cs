/*
 * Plays battles to their end screens and checks the victory, defeat, pause and low-gold message
 * flows. A battle is won by spawning six DO_01_S next to the enemy castle at x 19.7 and lost by
 * spawning eight DU_01_S at x 0.3, both placed under the holder that the victory panel clears.
 * Balances are read through Security, progress through prefs and round state through the
 * OyunYoneticisi instance. Some tests set fields on that instance directly to shorten a battle.
 */
using UnityEngine;
using Xunit;

public class PanelTests : Play
{
	static readonly (string, int) Returning = ("ilkVurus", 1);

	static void TakeEnemyCastle()
	{
		for (int i = 0; i < 6; i++) Spawn("DO_01_S", 19.7f);
	}

	static void LoseOurCastle()
	{
		for (int i = 0; i < 8; i++) Spawn("DU_01_S", 0.3f);
	}

	[Fact]
	public void VictoryCountsRewardsAndTheNextRoundRestartsProduction()
	{
		Security.userCoin = 1000;
		Security.userCristal = 10;
		Load("sehir0", Returning, ("BalonAcik", 1));
		Wait(0.1f);
		TakeEnemyCastle();
		// Victory shows within 0.2 s at level 1/2. The rewards are counted over the next 5 s: gold
		// goes from 1000 to 1100 and crystals from 10 to 15.
		Wait(0.2f);
		Assert.True(Active("PanelZafer"));
		Assert.False(Active("PanelGosterge"));
		Assert.True(Played("zafer"));
		Assert.Equal("Level: 1/2", Text("levelLBL"));
		Wait(5);
		Assert.Equal("+ 100", Text("zaferAltinLBL"));
		Assert.Equal("+ 5", Text("zaferKristalLBL"));
		Assert.Equal("Victory", Text("zaferLBL"));
		Assert.Equal("victoryK", Get<UISprite>("zaferSPR").spriteName);
		Assert.True(Active("BtnSonraki"));
		Assert.Equal(1100, Security.userCoin);
		Assert.Equal(15, Security.userCristal);
		// The victory clears every object tagged dost, and an ordinary win leaves
		// sehirDahaOnceAlindi0 at 0.
		Assert.Equal(0, Count("dost"));
		Assert.Equal(0, PlayerPrefs.GetInt("sehirDahaOnceAlindi0"));

		// The next round brings back the gauge panel and enemy production, with one enemy within
		// 10.2 s. Ordering unit 01 costs 10 gold.
		Run("send PanelZafer SahneyiTemizleYukle");
		Assert.False(Active("PanelZafer"));
		Assert.True(Active("PanelGosterge"));
		Wait(10.2f);
		Assert.Equal(1, Count("dusman"));
		Run("send zAna StartDost01Uret");
		Assert.Equal(1090, Security.userCoin);
		NoExceptions();
	}

	[Fact]
	public void TheBossTimerStopsWithTheRoundAndRestartsWithTheNext()
	{
		Load("sehir5", Returning);
		Wait(0.1f);
		// With the enemy castle set to 1, the spawned soldiers take it quickly, and no dusmanB
		// remains once the round has ended.
		Oyun.dusmanKaleMevcutDurum = 1;
		TakeEnemyCastle();
		Wait(70);
		Assert.True(Active("PanelZafer"));
		Assert.Equal(0, Count("dusmanB"));
		Run("send PanelZafer SahneyiTemizleYukle");
		// The next round restarts the dusmanB timer from zero: there is none at 59 s and one by
		// 60.2 s.
		Wait(59);
		Assert.Equal(0, Count("dusmanB"));
		Wait(1.2f);
		Assert.Equal(1, Count("dusmanB"));
		NoExceptions();
	}

	[Fact]
	public void BigVictoryPaysTheCityBonusOnceRecordsTheConquestAndGoesToHeadquarters()
	{
		Security.userCoin = 1000;
		Security.userCristal = 10;
		Load("sehir0", Returning, ("ilkSehirFethedildi", -1));
		Wait(0.1f);
		// Setting mevcutLevel to 1 makes this the second of two levels, so the win reads "Level:
		// 2/2" and "Great victory".
		Oyun.mevcutLevel = 1;
		TakeEnemyCastle();
		Wait(6);
		Assert.Equal("Level: 2/2", Text("levelLBL"));
		Assert.Equal("Great victory", Text("zaferLBL"));
		Assert.Equal("victory", Get<UISprite>("zaferSPR").spriteName);
		// The first great victory adds 1000 gold and 120 crystals and records city 0 as conquered.
		// The repeat below adds only 100 and 5, so the city bonus is paid once.
		Assert.Equal(2000, Security.userCoin);
		Assert.Equal(130, Security.userCristal);
		Assert.Equal(0, PlayerPrefs.GetInt("sonFethedilenSehir"));
		Assert.Equal(1, PlayerPrefs.GetInt("ilkSehirFethedildi"));
		Assert.True(Active("BtnKarargah"));
		Assert.False(Active("BtnSonraki"));

		Load("sehir0");
		Wait(0.1f);
		Oyun.mevcutLevel = 1;
		TakeEnemyCastle();
		Wait(6);
		Assert.Equal(2100, Security.userCoin);
		Assert.Equal(135, Security.userCristal);
		Run("send PanelZafer KarargahiYukle");
		Assert.True(Active("loading"));
		Wait(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void DefeatStopsTimeThenRetryReloadsTheCityAndHeadquartersLoadsTheMenu()
	{
		Load("sehir1", Returning);
		Wait(0.1f);
		LoseOurCastle();
		Wait(0.1f);
		Assert.True(Active("PanelYenilgi"));
		Assert.False(Active("PanelGosterge"));
		Assert.True(Played("yenilgi"));
		// Time keeps running for about a second after defeat and has stopped by 1.2 s.
		Wait(0.8f);
		Assert.Equal(1, Time.timeScale);
		Wait(0.3f);
		Assert.Equal(0, Time.timeScale);
		// Retry reloads sehir1 with time running and the castle back at 30.
		Run("send PanelYenilgi ButonYonlendir BtnYeniden");
		Wait(0.1f);
		Assert.Equal("sehir1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("PanelYenilgi"));
		Assert.Equal(30, Oyun.dostKaleMevcutDurum);

		LoseOurCastle();
		Wait(1.5f);
		Run("send PanelYenilgi ButonYonlendir BtnKarargah");
		Wait(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void PauseStopsTimeAndSoundResumeRestoresThemAndTheExitsLoadTheirScenes()
	{
		Load("sehir0");
		Wait(0.1f);
		Run("send PanelPause PausePaneliBTN BtnPause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("pausePanel"));
		Assert.False(Active("PanelGosterge"));
		// Pausing mutes sesAna and freezes Time.time across a one-second Wait. Resuming unmutes it
		// at volume 0.7.
		Assert.True(Find("sesAna").audio.mute);
		float t = Time.time;
		Wait(1);
		Assert.Equal(t, Time.time);
		Run("send PanelPause PausePaneliBTN BtnDevam");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("sesAna").audio.mute);
		Assert.Equal(0.7f, Find("sesAna").audio.volume);
		Assert.True(Active("PanelGosterge"));

		Run("send PanelPause PausePaneliBTN BtnHarita");
		Wait(0.1f);
		Assert.Equal("Harita", Application.loadedLevelName);
		Load("sehir0");
		Wait(0.1f);
		Run("send PanelPause PausePaneliBTN BtnPause");
		// Leaving for headquarters from the pause panel restores timeScale to 1 before Menu loads.
		Run("send PanelPause PausePaneliBTN BtnKarargah");
		Assert.Equal(1, Time.timeScale);
		Wait(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void LowGoldAsksToGoToHeadquartersAtMostFourTimes()
	{
		Security.userCoin = 110;
		// mbAltinAzaldi starts at 3, and the prompt shown here raises it to 4.
		Load("sehir0", Returning, ("DostKaleAcik", 1), ("mbAltinAzaldi", 3));
		Wait(0.1f);
		// Ordering unit 02 costs 20 gold, dropping 110 to 90, which brings up the low-gold box.
		// About 0.4 s later, time is stopped until a button is pressed.
		Run("send zAna StartDost02Uret");
		Assert.Equal(90, Security.userCoin);
		Assert.Equal("Your gold is running low. Go to the headquarters for more?", Text("Popup", "Text"));
		Assert.Equal("Yes", Text("ButtonOk", "Text"));
		Assert.Equal("No", Text("ButtonCancel", "Text"));
		Assert.Equal("mesaj_icon_altin", Get<UISprite>("Icon").spriteName);
		Assert.Equal("popupOpen", Find("MessageBox").animation.lastPlayed);
		Assert.Equal(4, PlayerPrefs.GetInt("mbAltinAzaldi"));
		Wait(0.4f);
		Assert.Equal(0, Time.timeScale);
		Run("send MessageBox BtnOk");
		Wait(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);

		Security.userCoin = 110;
		Load("sehir0");
		Wait(0.1f);
		// With the count at 4, the same order shows no box and time keeps running, so the prompt
		// appears at most four times.
		Run("send zAna StartDost02Uret");
		Assert.Equal("", Text("Popup", "Text"));
		Wait(0.4f);
		Assert.Equal(1, Time.timeScale);
		NoExceptions();
	}
}
