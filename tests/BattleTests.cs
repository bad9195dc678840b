using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	static readonly (string, int) Played = ("ilkVurus", 1);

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

	[Fact]
	public void SavedRankCityAndWeaponLevelsChangeWhatShows()
	{
		Security.userCoin = 5000;
		Load("sehir5", Played, ("ilkSehirFethedildi", 1), ("rutbeINT", 8), ("HavanAcik", 2), ("IsinlamaAcik", 1), ("OkcuAcik", 2), ("DostKaleAcik", 1));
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

	[Fact]
	public void OrdersArePaidQueuedUpToTheCapAndBuilt()
	{
		Security.userCoin = 1000;
		Load("sehir0", Played, ("DostKaleAcik", 1));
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
		var asker = GameObject.FindGameObjectWithTag("dost");
		Assert.StartsWith("DOST_", asker.name);
		Assert.Equal("silinecekAskerTG", asker.transform.parent.tag);
		Wait(8);
		var savunma = GameObject.FindGameObjectsWithTag("dostV");
		Assert.Equal(2, savunma.Length);
		Assert.Equal(2, Oyun.savunmaHattiListe.Count);
		Assert.True(Vector3.Distance(new Vector3(3, 0, 0.5f), savunma[0].transform.position) <= 0.1f);

		Security.userCoin = 5;
		Run("send zAna StartDost01Uret");
		Assert.Equal(5, Security.userCoin);
		NoExceptions();
	}
}
