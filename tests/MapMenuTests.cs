/*
 * Drives the map, story, shop, menu camera and message box through their button methods and input.
 * It checks the labels, sprites, animations, prefs and scene loads that result. Conquest progress
 * is passed as prefs to Load before the scene starts, and balances are set through Security, so
 * each scene reads them when it starts. Scene changes are checked after Waits because several
 * screens play a closing animation before loading.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play
{
	/// <summary>
	/// Returns the sprite name shown on Sancak plus i; for example, Flag(3) reads Sancak3.
	/// </summary>
	static string Flag(int i) { return Get<UISprite>("Sancak" + i).spriteName; }

	[Fact]
	public void FlagsAndRoadsFollowTheConquestAndAnOpenCityLoadsAfterThePaperCloses()
	{
		// With sonFethedilenSehir at 2, flag 2 is expected to show sancak_dost, flag 3
		// sancak_yardim with its animation playing, and flag 4 sancak_kilit. Road 3 is shown and
		// road 4 is hidden.
		Load("Harita", ("ilkSehirFethedildi", 1), ("sonFethedilenSehir", 2));
		var sag = Find("sagKagit").transform;
		// The paper halves start at plus and minus 35 and slide outward. The right half passes 200
		// to 500 around 0.65 s and stops at 640 by 1.25 s.
		Wait(0.05f);
		Assert.Equal(35, sag.localPosition.x);
		Assert.Equal(-35, Find("solKagit").transform.localPosition.x);
		Wait(0.6f);
		Assert.InRange(sag.localPosition.x, 200, 500);
		Wait(0.6f);
		Assert.Equal(640, sag.localPosition.x, 1);
		Assert.Equal("sancak_dost", Flag(2));
		Assert.Equal("sancak_yardim", Flag(3));
		Assert.True(Find("Sancak3").animation.isPlaying);
		Assert.Equal("sancak_kilit", Flag(4));
		Assert.True(Active("Yol3"));
		Assert.False(Active("Yol4"));
		// Labels are numbered from 0 but show cities from 1, so Etiket9 reads "City 10".
		Assert.Equal("City 10", Text("Etiket9"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sehir3Durum"));

		// Choosing the open city 3 first closes the paper with its sound, then loads sehir3 about
		// a second later.
		Run("send HaritaMenu Sehir3");
		Wait(0.5f);
		Assert.InRange(sag.localPosition.x, 200, 500);
		Assert.True(Played("kagitKapaSound"));
		Wait(0.6f);
		Assert.Equal("sehir3", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void LockedCityWarnsAndTheMenuButtonAndEscapeGoToHeadquarters()
	{
		Load("Harita");
		Wait(0.1f);
		// A fresh save shows flag 0 as sancak_yardim and flag 1 as sancak_kilit. Sehir5 is then
		// refused with a warning popup instead of a load.
		Assert.Equal("sancak_yardim", Flag(0));
		Assert.Equal("sancak_kilit", Flag(1));
		Run("send HaritaMenu Sehir5");
		Assert.Equal("This city is locked. Win all 3 levels of the city before it.", Text("uyariLBL"));
		Assert.Equal("popupOpen", Find("uyari").animation.lastPlayed);
		Assert.True(Played("uyariSound"));
		Run("send HaritaMenu UyariBtn");
		Assert.Equal("popupClose", Find("uyari").animation.lastPlayed);
		// The headquarters button takes up to 1.1 s to load Menu, whereas Escape loads it on
		// release.
		Run("send HaritaMenu MenuyeGit");
		Wait(1.1f);
		Assert.Equal("Menu", Application.loadedLevelName);

		Load("Harita");
		Run("key Escape down");
		Wait(0.05f);
		Run("key Escape up");
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}
}

public class IntroTests : Play
{
	[Fact]
	public void StoryPagesTurnOnNextOrTimerThenTheMapLoads()
	{
		Load("Senaryo");
		Wait(0.3f);
		// The story has four pages. Each press plays the close animation, and the next page and
		// its label appear within 1.1 s.
		Assert.Equal("Next (1/4)", Text("NextLBL"));
		Assert.True(Active("Sayfa1") && !Active("Sayfa2"));
		Assert.Equal("senaryoOpen", Find("senaryoPanel").animation.lastPlayed);
		Run("send Senaryo NextSenaryo");
		Assert.Equal("senaryoClose", Find("senaryoPanel").animation.lastPlayed);
		Wait(1.1f);
		Assert.Equal("Next (2/4)", Text("NextLBL"));
		Assert.True(Active("Sayfa2") && !Active("Sayfa1"));
		// If left alone, page 2 turns to page 3 on a timer within 21.1 s.
		Wait(21.1f);
		Assert.Equal("Next (3/4)", Text("NextLBL"));
		Run("send Senaryo NextSenaryo");
		Wait(1.1f);
		Assert.Equal("Start game", Text("NextLBL"));
		// Pressing on the last page loads the map and saves Senaryo as 1.
		Run("send Senaryo NextSenaryo");
		Wait(1.1f);
		Assert.Equal("Harita", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Senaryo"));
		// With Senaryo saved, reopening the story goes straight to the map.
		Load("Senaryo");
		Wait(0.1f);
		Assert.Equal("Harita", Application.loadedLevelName);
		NoExceptions();
	}
}

public class ShopTests : Play
{
	[Fact]
	public void GoldShopTurnsCrystalsIntoGoldAndWarnsWhenThereAreTooFew()
	{
		// 150 crystals cover the 10 and 100 packs but not the 500 pack. AltinFiyat3's red is
		// therefore dimmed to 0.8, while AltinFiyat2 stays white.
		Security.userCoin = 1000;
		Security.userCristal = 150;
		Load("Menu");
		Wait(0.1f);
		Assert.Equal("1,000", Text("menuAltinLBL"));
		Run("send Purchase MagazaAltinAc");
		Assert.Equal("popupOpen", Find("MagazaAltin").animation.lastPlayed);
		Assert.Equal(new[] { "10", "100", "500", "1000" }, new[] { 1, 2, 3, 4 }.Select(i => Text("AltinFiyat" + i)));
		Assert.Equal(Color.white, Get<UILabel>("AltinFiyat2").color);
		Assert.Equal(0.8f, Get<UILabel>("AltinFiyat3").color.r);
		// Pack 2 costs 100 crystals and gives 12,500 gold: crystals go from 150 to 50 and gold
		// from 1000 to 13,500. The labels update, and pack 2 is dimmed because 50 is now too few.
		Run("send Purchase SatisAltin2");
		Assert.Equal(50, Security.userCristal);
		Assert.Equal(13500, Security.userCoin);
		Assert.Equal("13,500", Text("menuAltinLBL"));
		Assert.Equal("50", Text("menuKristalLBL"));
		Assert.Equal("popupUpgrade", Find("MagazaAltin").animation.lastPlayed);
		Assert.Equal(0.8f, Get<UILabel>("AltinFiyat2").color.r);
		// Pack 1 trades 10 crystals for 1000 gold, leaving 40 crystals and 14,500 gold.
		Run("send Purchase SatisAltin1");
		Assert.Equal(14500, Security.userCoin);

		// With 40 crystals, pack 3 is not bought. The shop closes, and 0.2 s later a message box
		// with the crystal icon and only an OK button explains why.
		Run("send Purchase SatisAltin3");
		Assert.Equal(40, Security.userCristal);
		Assert.Equal("popupClose", Find("MagazaAltin").animation.lastPlayed);
		Wait(0.2f);
		Assert.Equal("You do not have enough crystals.", Text("Popup", "Text"));
		Assert.Equal("mesaj_icon_kristal", Get<UISprite>("Icon").spriteName);
		Assert.True(Active("ButtonOk") && !Active("ButtonCancel"));
		NoExceptions();
	}

	[Fact]
	public void CrystalShopShowsLoadingUntilTheStoreAnswersUnpaid()
	{
		Security.userCristal = 10;
		Load("Menu");
		Wait(0.1f);
		Assert.Equal("YOUR_GOOGLE_PLAY_PUBLIC_KEY", IAP.publicKey);
		Run("send Purchase MagazaKristalAc");
		Assert.Equal(new[] { "0.99", "3.99", "5.99", "9.99" }, new[] { 1, 2, 3, 4 }.Select(i => Text("KristalFiyat" + i)));
		// The loading object stays up until the store answers, within 1.1 s. An unpaid answer
		// leaves crystals at 10 and the shop open.
		Run("send Purchase SatisKristal2");
		Assert.True(Active("loading"));
		Wait(1.1f);
		Assert.False(Active("loading"));
		Assert.Equal(10, Security.userCristal);
		Assert.Equal("popupOpen", Find("MagazaKristal").animation.lastPlayed);

		// The flag is cleared right after sending, yet the test still expects payment, so the
		// answer is fixed when the request is made. Pack 2 adds 500 crystals, taking 10 to 510.
		IAP.testAnswersPaid = true;
		try { Run("send Purchase SatisKristal2"); }
		finally { IAP.testAnswersPaid = false; }
		Wait(1.1f);
		Assert.Equal(510, Security.userCristal);
		Assert.Equal("510", Text("menuKristalLBL"));
		NoExceptions();
	}
}

public class MenuCameraTests : Play
{
	[Fact]
	public void TappingABuildingFliesTheCameraToIt()
	{
		Load("Menu");
		Wait(0.5f);
		var rig = Find("KameraMenu").transform;
		var lerp = Find("KameraLerp").transform;
		// The camera rig rests at (0, 5, -20) after 0.5 s.
		Assert.Equal(new Vector3(0, 5, -20), rig.position);
		// A tap at (160, 400) is expected to fly the rig to HavanDur within 2 s. The KameraLerp
		// follower ends within 0.5 of it.
		Run("mouse 160 400 down");
		Run("mouse 160 400 up");
		Wait(2);
		Assert.True(Vector3.Distance(rig.position, Find("HavanDur").transform.position) < 0.1f);
		Assert.True(Vector3.Distance(lerp.position, Find("HavanDur").transform.position) < 0.5f);
		// A tap at (640, 710) returns the rig to its resting position.
		Run("mouse 640 710 down");
		Run("mouse 640 710 up");
		Wait(2);
		Assert.True(Vector3.Distance(rig.position, new Vector3(0, 5, -20)) < 0.1f);
		NoExceptions();
	}
}

public class MessageBoxTests : Play
{
	[Fact]
	public void EachTypeShowsItsButtonsAndEachAlertItsIconAndSound()
	{
		Load("Menu");
		Wait(0.1f);
		int ok = 0, iptal = 0;
		// The handler is added after Show, and the first OK press still calls it.
		MessageBox.Show("GoldIsNotEnough", MessageBoxType.OkCancel, AlertType.Warning);
		MessageBox.messageOk += () => ok++;
		Assert.Equal("Ok", Text("ButtonOk", "Text"));
		Assert.Equal("Cancel", Text("ButtonCancel", "Text"));
		Assert.Equal("mesaj_icon_dikkat", Get<UISprite>("Icon").spriteName);
		Assert.True(Played("warning"));
		// With two buttons, OK sits at x -100. With OnlyOk it is centred at 0.
		Assert.Equal(-100, Find("ButtonOk").transform.localPosition.x);
		Run("send MessageBox BtnOk");
		Assert.Equal(1, ok);
		Assert.Equal("popupClose", Find("MessageBox").animation.lastPlayed);
		Assert.True(Played("click"));

		// The box opens with time stopped, and pressing Cancel sets timeScale back to 1.
		Time.timeScale = 0;
		MessageBox.Show("Ok", MessageBoxType.OnlyCancel, AlertType.Info);
		// The cancel handler opens a Wait box from inside the callback. That new box is the one
		// left showing: Wait type, open animation, Waiting visible and no Cancel button.
		MessageBox.messageCancel += () => { iptal++; MessageBox.Show("Ok", MessageBoxType.Wait, AlertType.Stars); };
		// An Info alert shows no icon.
		Assert.True(Active("ButtonCancel") && !Active("ButtonOk") && !Active("Icon"));
		Run("send MessageBox BtnCancel");
		Assert.Equal(1, iptal);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(MessageBoxType.Wait, MessageBox.messageType);
		Assert.Equal("popupOpen", Find("MessageBox").animation.lastPlayed);
		Assert.True(Active("Waiting") && !Active("ButtonCancel"));
		Assert.Equal("mesaj_icon_yildizlar", Get<UISprite>("Icon").spriteName);
		MessageBox.Show("Ok", MessageBoxType.OnlyOk, AlertType.Archer);
		MessageBox.messageOk += () => ok++;
		Assert.Equal("popup_okcu", Get<UISprite>("Icon").spriteName);
		Assert.Equal(0, Find("ButtonOk").transform.localPosition.x);
		// After Dismiss, pressing OK calls neither handler added so far, so ok stays at 1.
		MessageBox.Dismiss();
		Assert.Equal("popupClose", Find("MessageBox").animation.lastPlayed);
		Run("send MessageBox BtnOk");
		Assert.Equal(1, ok);
		NoExceptions();
	}
}
