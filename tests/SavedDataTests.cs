/*
 * Tests the saved balance wrappers and Setting.Init. Setting a Security balance writes its pref
 * key, secInt and unSecInt round-trip 1234, and the get helpers fall back to 0, an empty string or
 * false when input is missing. Init reads the system language and the unlock prefs once for each
 * reset of isInit.
 */
using UnityEngine;
using Xunit;

public class SavedDataTests : Play
{
	[Fact]
	public void BalancesAreSavedAndReadBackEncoded()
	{
		Security.userCoin = 1234;
		Security.userCristal = 56;
		Security.userLevel = 3;
		Security.userXP = 70;
		Assert.Equal(1234, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(56, PlayerPrefs.GetInt("Cristal"));
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(70, PlayerPrefs.GetInt("PlayerXP"));
		Assert.Equal(1234, Security.userCoin);
		Assert.Equal(6 * 1000, Setting.MaxLevelXP());
		Assert.Equal("MTIzNA==", Security.secInt(1234));
		Assert.Equal(1234, Security.unSecInt("MTIzNA=="));
		// An empty string reads back as 0 rather than throwing.
		Assert.Equal(0, Security.unSecInt(string.Empty));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Security.Md5Sum("abc"));
	}

	[Fact]
	public void GetHelpersTurnMissingValuesIntoDefaults()
	{
		Assert.Equal(12, Security.getInt("12"));
		Assert.Equal(0, Security.getInt(""));
		Assert.Equal(0, Security.getInt(null));
		Assert.Equal(string.Empty, Security.getString(null));
		Assert.False(Security.getBool(null));
		Assert.Equal(1.5f, Security.getFloat("1.5"));
	}

	[Fact]
	public void InitSetsLanguageBuildingsPricesAndAds()
	{
		// isInit is cleared so Init runs again even if an earlier test already ran it.
		Setting.isInit = false;
		Application.systemLanguage = SystemLanguage.Turkish;
		// A saved HavanAcik of 2 is expected to give a havan level of 2 with durum false.
		PlayerPrefs.SetInt("HavanAcik", 2);
		PlayerPrefs.SetInt("DostKaleAcik", 3);
		Chartboost.calls.Clear();
		try { Setting.Init(); }
		finally { Application.systemLanguage = SystemLanguage.English; }

		Assert.Equal("Turkish", Localization.instance.currentLanguage);
		Assert.Equal("Tamam", Localization.instance.Get("Ok"));
		Assert.Equal(2, Setting.havan.seviye);
		Assert.False(Setting.havan.durum);
		Assert.True(Setting.isinlama.durum);
		Assert.Equal(200f / 3, Setting.havan.saldiriGucu, 3);
		Assert.Equal(100f, Setting.kale.saldiriGucu, 3);
		Assert.Equal(120, Setting.kale.fiyat);
		Assert.Equal(Setting.magazaAltinFiyat2, Setting.balon.fiyat);
		Assert.Equal(3, Setting.dostKaleDerece);
		Assert.Equal(new[] { "init YOUR_CHARTBOOST_APP_ID_1", "cacheInterstitial default" }, Chartboost.calls);

		// A second call changes nothing until isInit is cleared.
		PlayerPrefs.SetInt("HavanAcik", 0);
		Setting.Init();
		Assert.Equal(2, Setting.havan.seviye);
		Setting.isInit = false;
		Setting.Init();
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal(0, Setting.havan.seviye);
	}
}
