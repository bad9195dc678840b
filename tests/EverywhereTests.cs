/*
 * Tests scene-wide behaviour from start to finish: sound playback and volumes, the settings
 * buttons, leaving a battle, labels, edit-mode building placers and scenery effects. Each class
 * derives from Play, so every test starts from an empty save and a reset clock. A test loads a
 * scene with Load, advances time with Wait, drives objects through Run commands of the form "send
 * Target Method", and reads the results through Find, Text, Active and the engine's sound log.
 * Each test ends with NoExceptions, so errors logged during play also fail it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundManagerTests : Play
{
	[Fact]
	public void MusicAndOneShotsPlayAtTheSavedVolumes()
	{
		// Both volumes are saved before the scene loads, so the sound manager can read them when
		// it starts.
		PlayerPrefs.SetFloat("SoundVolume", 0.5f);
		PlayerPrefs.SetFloat("MusicVolume", 0.8f);
		Load("Senaryo");
		Wait(0.3f);
		// Log entries read "clip volume". Within 0.3 s the story scene has started its music at
		// the saved 0.8 and one paper sound at 0.4.
		Assert.Equal(new[] { "muzik 0.8", "kagit2 0.4" }, Engine.soundLog);
		// A one-shot requested at 0.5 is expected to be logged at 0.2.
		SoundManager.PlayOneShot(new AudioClip("tik"), 0.5f);
		Assert.Equal("tik 0.2", Engine.soundLog.Last());
		SoundManager.Pitch(1.5f);
		// Pitch and StopMusic both act on the AudioSource of the object named SoundManager.
		Assert.Equal(1.5f, Find("SoundManager").audio.pitch);
		SoundManager.StopMusic();
		Assert.False(Find("SoundManager").audio.isPlaying);
		NoExceptions();
	}
}

public class SettingsButtonTests : Play
{
	[Fact]
	public void SoundToggleMenuButtonsAndPauseToggle()
	{
		Load("sehir0");
		Wait(0.1f);
		var ses = Find("sesAna").audio;
		// With a fresh save, the main audio source and the on sprite start enabled and the off
		// sprite starts hidden.
		Assert.True(ses.enabled && Get<UISprite>("sesAcik").enabled && !Get<UISprite>("sesKapali").enabled);
		// Opening the menu buttons stops time and disables the main audio source. The same message
		// closes them and enables it again.
		Run("send Ayarlar ButonlariAcKapa");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("SesBtn") && Active("HomeBtn") && Active("AltinBtn") && Active("PlayBtn"));
		Assert.False(ses.enabled);
		Run("send Ayarlar ButonlariAcKapa");
		Assert.True(ses.enabled);
		Run("send Ayarlar ButonlariAcKapa");
		// Turning sound off while the buttons are open saves 0 and swaps the sprites. It also
		// closes the buttons, so time is back at 1 and SesBtn is hidden.
		Run("send Ayarlar SesAcKapa");
		Assert.Equal(0, PlayerPrefs.GetInt("sesAcikMi"));
		Assert.True(!ses.enabled && !Get<UISprite>("sesAcik").enabled && Get<UISprite>("sesKapali").enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("SesBtn"));
		Run("send Ayarlar OyunuDurdurBaslat");
		Assert.Equal(0, Time.timeScale);
		Run("send Ayarlar OyunuDurdurBaslat");

		// Reloading shows that the off state comes from the saved value.
		Load("sehir0");
		Wait(0.1f);
		ses = Find("sesAna").audio;
		Assert.True(!ses.enabled && Get<UISprite>("sesKapali").enabled);
		Run("send Ayarlar SesAcKapa");
		Assert.Equal(1, PlayerPrefs.GetInt("sesAcikMi"));
		Assert.True(ses.enabled);
		Run("send Ayarlar SesAcKapa");
		// With sound saved as off, opening and closing the buttons restores time but leaves the
		// audio disabled, so closing follows the saved setting.
		Run("send Ayarlar ButonlariAcKapa");
		Run("send Ayarlar ButonlariAcKapa");
		Assert.Equal(1, Time.timeScale);
		Assert.False(ses.enabled);

		// The pause toggle switches between the pause and play sprites as it stops and restarts
		// time.
		Assert.True(Get<UISprite>("pauseSPR").enabled && !Get<UISprite>("playSPR").enabled);
		Run("send Ayarlar OyunuDurdurBaslat");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<UISprite>("playSPR").enabled);
		Run("send Ayarlar OyunuDurdurBaslat");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<UISprite>("pauseSPR").enabled);
		NoExceptions();
	}
}

public class LeaveBattleTests : Play
{
	[Fact]
	public void QReloadMapAndGoldPanelExitsSaveTheGoldAndLoadTheirScenes()
	{
		// Gold is set directly before the battle. Each exit below must copy this balance into
		// mevcutAltin before leaving.
		Security.userCoin = 4321;
		Load("sehir2", ("ilkVurus", 1));
		Wait(0.1f);
		// Loading a city saves its name as secilenSahne.
		Assert.Equal("sehir2", PlayerPrefs.GetString("secilenSahne"));
		Run("send zAna SahneyiYenidenYukle");
		Assert.Equal(4321, PlayerPrefs.GetInt("mevcutAltin"));
		// The reload removes cikislar and sahne at once, and the scene comes back after a short
		// Wait.
		Assert.True(Find("cikislar") == null && Find("sahne") == null);
		Wait(0.1f);
		Assert.Equal("sehir2", Application.loadedLevelName);
		Assert.True(Find("cikislar") != null);

		// Opening the gold panel from battle records "altin" in hangiPanelAcik and then loads the
		// map.
		Run("send zAna HaritaYukleAltinAc");
		Assert.Equal("altin", PlayerPrefs.GetString("hangiPanelAcik"));
		Wait(0.1f);
		Assert.Equal("Harita", Application.loadedLevelName);

		Load("sehir2");
		Wait(0.1f);
		Security.userCoin = 1234;
		Run("send zAna AltinPaneliAc");
		Assert.Equal(1234, PlayerPrefs.GetInt("mevcutAltin"));
		// This exit keeps sesAna until the Menu scene replaces it. Menu then arrives with the gold
		// shop popup opened.
		Assert.True(Find("sesAna") != null && Find("cikislar") == null);
		Wait(0.1f);
		Assert.True(Find("sesAna") == null);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("popupOpen", Find("MagazaAltin").animation.lastPlayed);
		Assert.Equal("10", Text("AltinFiyat1"));
		// A plain load of Menu plays no popup animation, so the popup opens on arrival from the
		// battle exit but not on a direct load.
		Load("Menu");
		Wait(0.1f);
		Assert.Null(Find("MagazaAltin").animation.lastPlayed);

		Load("sehir2");
		Wait(0.1f);
		Security.userCoin = 999;
		Run("send zAna AnaPanelAc");
		Assert.Equal(999, PlayerPrefs.GetInt("mevcutAltin"));
		Wait(0.1f);
		Assert.Equal("Harita", Application.loadedLevelName);

		// No Wait follows the Q key, yet the map is already the loaded level once the key is
		// released.
		Load("sehir2");
		Run("key Q down");
		Run("key Q up");
		Assert.Equal("Harita", Application.loadedLevelName);
		NoExceptions();
	}
}

public class LabelTests : Play
{
	[Fact]
	public void MainLabelShowsSavedCoinsAndRetryLabelIsTurkishOnATurkishSystem()
	{
		// 2500 gold must appear with a thousands separator, as "2,500".
		Security.userCoin = 2500;
		// The language change lasts for this block only. The finally clause puts English back for
		// the rest of the test and for later tests.
		Application.systemLanguage = SystemLanguage.Turkish;
		try
		{
			Load("sehir0", ("ilkVurus", 1));
			Wait(0.1f);
			Assert.Equal("2,500", Text("anaAltinLBL"));
			// Eight DU_01_S at x 0.3 overrun the castle, which brings up the defeat panel that
			// holds the retry label.
			for (int i = 0; i < 8; i++) Spawn("DU_01_S", 0.3f);
			Wait(0.1f);
			Assert.Equal("Yeniden\nSAVAS", Text("yenidenLBL"));
		}
		finally { Application.systemLanguage = SystemLanguage.English; }
		Load("sehir0");
		// In English the defeat panel is switched on by hand, without a battle.
		Find("PanelYenilgi").SetActive(true);
		Wait(0.1f);
		Assert.Equal("Retry", Text("yenidenLBL"));
		NoExceptions();
	}
}

public class EditorHelperTests : Play
{
	[Fact]
	public void OneEditModePassPlacesAndShowsOrHidesTheBuildings()
	{
		Load("sehir0");
		Wait(0.1f);
		// One call to Update stands for one edit-mode pass: it places kale01 at (-50, 0, -30),
		// shows DusmanKale05 and marks bulut1 static.
		Run("send BinalariYay Update");
		Assert.Equal(new Vector3(-50, 0, -30), Find("kale01").transform.localPosition);
		Assert.True(Active("DusmanKale05") && Find("bulut1").isStatic);
		// BinalariTopla undoes that pass: kale01 goes back to the origin and both castles are
		// hidden.
		Run("send BinalariTopla Update");
		Assert.Equal(Vector3.zero, Find("kale01").transform.localPosition);
		Assert.False(Active("kale01") || Active("DusmanKale05"));

		Load("Menu");
		Wait(0.1f);
		// The menu variants are checked through their Havan01 and Okcu03 fields rather than by
		// object name.
		Run("send BinalariYayMenu Update");
		var yay = Get<BinalariYayMenu>("BinalariYayMenu");
		Assert.True(yay.Havan01.activeSelf && yay.Okcu03.activeSelf);
		Run("send BinalariToplaMenu Update");
		var topla = Get<BinalariToplaMenu>("BinalariToplaMenu");
		Assert.False(topla.Havan01.activeSelf);
		Assert.Equal(Vector3.zero, topla.Havan01.transform.localPosition);
		NoExceptions();
	}
}

public class SceneryTests : Play
{
	[Fact]
	public void WindmillWaterfallAndCloudsMoveAndCoinsAndTheRaiderClipRemoveThemselves()
	{
		Load("sehir0");
		Wait(0.1f);
		var yel = Find("Yeldegirmeni").transform;
		// The starting angles are read first because the checks after one second compare against
		// them.
		float z = yel.eulerAngles.z, bulut = Find("BulutlAna").transform.eulerAngles.y;
		Assert.True(Active("cilCilAltin"));
		Wait(1);
		// One second turns the windmill 100 degrees around z. The modulo matches eulerAngles,
		// which stay between 0 and 360; for example, a start of 300 expects 40.
		Assert.Equal((z + 100) % 360, yel.eulerAngles.z, 0);
		// The waterfall texture scrolls 0.02 along y in one second.
		Assert.Equal(0.02f, Find("Selale").renderer.material.mainTextureOffset.y, 2);
		// The clouds turn 1.5 degrees per second in the other direction around y. Adding 360
		// before the modulo keeps a start of 1 from giving -0.5, so the expected angle is 359.5.
		Assert.Equal((bulut - 1.5f + 360) % 360, Find("BulutlAna").transform.eulerAngles.y, 0);
		// The coin effect is gone within a second. yagmaci is still present at that point and is
		// removed by 2.1 s.
		Assert.True(Find("cilCilAltin") == null);
		Assert.True(Find("yagmaci") != null);
		Wait(1.1f);
		Assert.True(Find("yagmaci") == null);
		NoExceptions();
	}

	[Fact]
	public void EffectsHealthBarsMarkerAndArrowCatcherDoTheirPart()
	{
		Load("sehir0", ("ilkVurus", 1), ("OkcuAcik", 1));
		Wait(0.1f);
		var dusman = Spawn("DU_01_S", 15).GetComponent<DU_AI>();
		Wait(0.05f);
		// Setting oran to 0.6 moves the bar's texture offset to 0.2 along x by the next check.
		dusman.SaglikCubugu.oran = 0.6f;
		Wait(0.05f);
		var bar = dusman.SaglikCubugu.transform;
		Assert.Equal(0.2f, bar.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
		// A dot product above 0.99 means the bar faces the main camera.
		Assert.True(Vector3.Dot(bar.forward, (Camera.main.transform.position - bar.position).normalized) > 0.99f);

		// The screen point WeaponTests uses for near x 8 places the target marker between x 7 and
		// 9 while the button is held.
		Run("mouse 529 468 down");
		Assert.InRange(Find("hedefAlani").transform.position.x, 7, 9);
		Run("mouse 529 468 up");

		// An arrow copied from the ok object at x 24, pointing along +x, is expected to be
		// destroyed within 0.1 s.
		var ok = (GameObject)Object.Instantiate(Find("ok"), new Vector3(24, 1, 0), Quaternion.LookRotation(Vector3.right));
		ok.SetActive(true);
		Wait(0.1f);
		Assert.True(ok == null);

		// The explosion copy is still present at 0.9 s and is removed by 1.1 s.
		var patlama = (GameObject)Object.Instantiate(Find("gullePatlama"), Vector3.zero, Quaternion.identity);
		patlama.SetActive(true);
		Wait(0.9f);
		Assert.True(patlama != null);
		Wait(0.2f);
		Assert.True(patlama == null);
		NoExceptions();
	}
}
