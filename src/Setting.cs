/*
 * Holds the game-wide configuration: links, starting balances, shop prices, per-city and per-level
 * balance tables, and the upgrade state of six buildings kept as Gelistirme objects. Init runs
 * once. It sets the language, reads the player name and the unlock degrees from PlayerPrefs,
 * creates each Gelistirme and fills it through BinaTanimla, assigns building prices, sets
 * difficulty to 1, configures the ad library and caches an interstitial. The building fields stay
 * null until Init has run.
 */
using UnityEngine;

public static class Setting {
	// Url
	public const string marketURL		= "https://play.google.com/store/apps/details?id=com.syviLio.OttomanDefence"; 
	public const string facebookURL		= "https://www.facebook.com/OttomanDefence";
	public const string twitterURL		= "https://play.google.com/store/apps/details?id=net.solnozo.realbasketball";
	
	// Default
	public const int defaultCoin		= 10000;
	/// <summary>
	/// The starting crystal balance, which Security.userCristal falls back to when nothing has been
	/// saved.
	/// </summary>
	public const int defaultCristal		= 30;
	/// <summary>
	/// Init fills this from OyuncuAdi, or "PLAYER NAME" when the key is unset.
	/// </summary>
	public static string userName;
	
  //                                                                                Oyun Ayarları Yollolar //
 //########################################################################################################## //
	
	public static bool isInit		= false;
	/// <summary>
	/// Init always sets this to 1; it is not read from PlayerPrefs.
	/// </summary>
	public static int oyunZorlukDerece;
	public static int dostKaleDerece;
	public static int dusmanTopDerece;
	public static int dusmanKaleDerece;
	public static int havanDerece;
	public static int balonDerece;
	public static int okcuDerece;
	public static int dondurucuDerece;
	public static int isinlamaDerece;
	/// <summary>
	/// GetInt without a default gives 0 when the key is missing.
	/// </summary>
	public static int sonFethedilenSehir;
	
	// Her Şehirdeki Düşman Kalesi Başlangıc Durumu
	public static int[] sehirdeKaleBaslangicDurum = new[] { 30, 30, 40, 50, 70, 100, 200, 300, 300, 400 };
	// Her Şehirde Kale Kaç Leveline Kadar Açık
	public static int[] sehirKacLevel = new[] { 2, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
	// Dost Kale Askeri Fiyatı (Altın)
	public static int[] dostFiyat		= new[] { 10, 20, 30, 50, 60, 70, 80, 90, 100, 100, 100 };
	// Dost Kale Askeri Sağlık Fiyatı (Altın)
	public static int[] dostSavFiyat	= new[] { 20, 30, 40, 60, 70, 80, 90, 100, 110, 110, 110 };
	// Dost Kale Askeri Üretim Süresi (Saniye)
	public static float[] dostUrtSure	= new[] { 6.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f, 5.0f };
	// Her Şehir  { ÜretimAra / Sağlık } Niteliği
	public static float[,] dusSalSavUretAra = new float[,] { 
			{10, 10}, {1, 10}, {1, 10}, {1, 10}, {1, 10},
			{1, 10}, {1, 10}, {1, 10},{1, 10}, {1, 10}};
	// Her Şehir  { Hak / Saniye } Niteliği
	public static float[,] dusSalSavSnry = new float[,] {
			{10, 10}, {2, 30}, {2, 60}, {2, 60}, {2, 60},
			{4, 60},{5, 60}, {5, 60},{6, 60}, {6, 60}};
	// Düşman Askeri Üretim Ara
	public static int[] dusmanUretimAraARR = new[] { 3, 6, 10 };
	// Düşman Top Üretim Ara
	public static int[] dusmanTopUretimARR = new[] { 0, 20, 10, 10, 10, 10, 10, 10, 10, 10 };
	// Düşman Top Saldırı Gücü
	public static int[] dusmanTopSalGucARR = new[] { 0, 5, 10 , 10, 10, 10, 10, 10, 10, 10};
	// Ok Saldırı Gücü
	public static int[] okSaldiriGucu	= new[] { 2, 4, 6 };
	// Balon Üretim Süresi
	public static int[] balonUretimSureARR	= new[] { 35, 25, 10 };
	// Dondurucu, İşınlama, Havan Üretim Süresi
	public static int[] dondurucuUretimSureARR	= new[] { 30, 20, 10 };
	/// <summary>
	/// Three values like dondurucuUretimSureARR, falling as the index rises: 25, 20, 10.
	/// </summary>
	public static int[] isinlamaUretimSureARR	= new[] { 25, 20, 10 };
	/// <summary>
	/// Three values: 40, 20, 10.
	/// </summary>
	public static int[] havanUretimSureARR	= new[] { 40, 20, 10 };
	// Dondurucu Sahne Süresi
	public static int[] dondurucuSahneSuresi	= new[] { 5, 7, 10 };
	// Ucan Üretim ARR
	public static int[] ucanUretimAraARR		= new int[] { 60, 55, 50, 45, 45, 45, 40, 35, 30, 30 };
	// Havan Patlama Alanı Yarıçapı
	public static int[] havanRadius		= new[] { 5, 7, 9 };
	// Balon Patlama Alanı Yarıçapı
	public static int[] balonGulleRadius	= new[] { 5, 7, 9 };
	// Düşman Top Saldırı Gücü
	public static float dusmanTopSaldiriGucu = 60;
	// Balon Gülle Saldırı Gücü
	public static float balonGulleSaldiriGucu = 10;
	// Havan Saldırı Gücü
	public static float havanSaldiriGucu = 10;
	
	/// <summary>
	/// These stay null until Init creates them; BinaTanimla then writes into their fields.
	/// </summary>
	public static Gelistirme kale;
	public static Gelistirme balon;
	public static Gelistirme okcu;
	public static Gelistirme havan;
	public static Gelistirme isinlama;
	public static Gelistirme dondurucu;
	
	// Birim Fiyatlar
	public static int blnUrtFiyat	= 100;
	public static int isnUrtFiyat	= 100;
	/// <summary>
	/// Unit prices kept as mutable statics, unlike the shop prices below, which are constants.
	/// </summary>
	public static int dndUrtFiyat	= 75;
	public static int hvnUrtFiyat	= 125;
	
	// Magaza Ayarları
	public const int magazaAltinFiyat1	= 10;
	/// <summary>
	/// Also reused by Init as balon.fiyat and by BinaTanimla as kale.uretimFiyat, so changing it
	/// changes both, with 100 as the current value.
	/// </summary>
	public const int magazaAltinFiyat2	= 100;
	public const int magazaAltinFiyat3	= 500;
	/// <summary>
	/// Also scales MaxLevelXP, so each XP threshold is a multiple of 1000.
	/// </summary>
	public const int magazaAltinFiyat4	= 1000;
	/// <summary>
	/// Real-money prices that appear only as text on the crystal shop buttons.
	/// </summary>
	public const float magazaKristalFiyat1	= 0.99f;
	public const float magazaKristalFiyat2	= 3.99f;
	public const float magazaKristalFiyat3	= 5.99f;
	public const float magazaKristalFiyat4	= 9.99f;
	
	// Bonus Ayarları
	public static int bonusAltin	= 100;
	public static int[] bonusBuyukAltin	= new[] { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500 };
	public static int bonusKristal	= 5;
	public static int[] bonusBuyukKristal	= new[] { 120, 110, 100, 90, 80, 70, 20, 15, 10, 10 };
	
	public static void Init() {
		// Later calls return here, so the Gelistirme objects are created and the ad setup runs at
		// most once per process.
		if(isInit) return;
		isInit = true;
		
		// Dili Set Et
		if(Application.systemLanguage == SystemLanguage.Turkish)
    		Localization.instance.currentLanguage = "Turkish";
    	else
    		Localization.instance.currentLanguage = "English";
    	
		userName = PlayerPrefs.GetString("OyuncuAdi", "PLAYER NAME");
		sonFethedilenSehir = PlayerPrefs.GetInt("sonFethedilenSehir");
		
		// Bina Ayarla
		kale 	= new Gelistirme();
		balon	= new Gelistirme();
		okcu	= new Gelistirme();
		havan	= new Gelistirme();
		isinlama	= new Gelistirme();
		dondurucu	= new Gelistirme();
		
		BinaTanimla(Binalar.Kale);
		BinaTanimla(Binalar.Balon);
		BinaTanimla(Binalar.Okcu);
		BinaTanimla(Binalar.Havan);
		BinaTanimla(Binalar.Isinlama);
		BinaTanimla(Binalar.Dondurucu);
		
		// Keys that were never saved read as 0. These are the same keys BinaTanimla uses for
		// seviye, so dostKaleDerece matches kale.seviye after Init.
		dusmanKaleDerece	= PlayerPrefs.GetInt("DusmanKaleAcik");
		dusmanTopDerece		= PlayerPrefs.GetInt("DusmanTopAcik");
		dostKaleDerece		= PlayerPrefs.GetInt("DostKaleAcik");
		havanDerece			= PlayerPrefs.GetInt("HavanAcik");
		balonDerece			= PlayerPrefs.GetInt("BalonAcik");
		okcuDerece			= PlayerPrefs.GetInt("OkcuAcik");
		dondurucuDerece		= PlayerPrefs.GetInt("DondurucuAcik");
		isinlamaDerece		= PlayerPrefs.GetInt("IsinlamaAcik");
		
		// Bina Fiyat
		kale.fiyat		= 120;
		havan.fiyat		= 110;
		balon.fiyat		= magazaAltinFiyat2;
		okcu.fiyat		= 90;
		dondurucu.fiyat	= 90;
		isinlama.fiyat	= 90;
		
		// Zorluk
		oyunZorlukDerece	= 1;
		
		// Chartboost Ayarları
		Chartboost.init(
		    "YOUR_CHARTBOOST_APP_ID_1", // App ID
		    "YOUR_CHARTBOOST_APP_SIGNATURE_1", // App Signature
		    "YOUR_CHARTBOOST_APP_ID_2", // App ID
		    "YOUR_CHARTBOOST_APP_SIGNATURE_2", // App Signature
		    true);
		
		// Caches the interstitial under the "default" location right after initialising the ad
		// library.
		Chartboost.cacheInterstitial("default");
	}
	
	// Maximum Level XP
	public static int MaxLevelXP() {
		// Triangular growth in integer math: level 3 gives (3*4)/2 = 6, times 1000, so 6000 XP.
		// Level 1 needs 1000. Above roughly level 2000 the product overflows int.
		return ((Security.userLevel*(Security.userLevel+1))/2) * Setting.magazaAltinFiyat4;
	}
	
  //                                                                                   Bina Durumu Hazirlama //
 //########################################################################################################## //
	public static void BinaTanimla(Binalar tur) {
		
		// Kale
		if(tur == Binalar.Kale) {
			// Each branch sets a localisation key, loads the level from its PlayerPrefs key, fixes
			// the max level at 3 and the max stats at 100, and scales the current stats by level
			// over max. A type that matches no branch changes nothing.
			kale.isimKey 		= "CastleName";
			kale.seviye 		= PlayerPrefs.GetInt("DostKaleAcik", 0);
			kale.maxSeviye 		= 3;
			kale.maxSaldiri 		= 100.0f;
			kale.maxSavunma 		= 100.0f;
			kale.maxUretim 		= 100.0f;
			// Only kale gets uretimFiyat here; every branch sets fiyatTuru to Kristal.
			kale.uretimFiyat 	= Setting.magazaAltinFiyat2;
			kale.fiyatTuru 		= Kaynak.Kristal;
			// Casting to float avoids integer division, so level 1 gives 0.333 and about 33.3 per
			// stat instead of 0; level 2 gives about 66.7.
			float snrLvlDvdLmt	= (float)kale.seviye / (float)kale.maxSeviye;
			kale.saldiriGucu	= snrLvlDvdLmt * kale.maxSaldiri;
			kale.savunmaGucu	= snrLvlDvdLmt * kale.maxSaldiri;
			kale.uretimHizi		= snrLvlDvdLmt * kale.maxSaldiri;
		}
		// Balon
		else if(tur == Binalar.Balon) {
			balon.isimKey 		= "BalloonName";
			balon.seviye 		= PlayerPrefs.GetInt("BalonAcik", 0);
			balon.maxSeviye 		= 3;
			balon.maxSaldiri 		= 100.0f;
			balon.maxSavunma 		= 100.0f;
			balon.maxUretim 		= 100.0f;
			balon.fiyatTuru 		= Kaynak.Kristal;
			float snrLvlDvdLmt	= (float)balon.seviye / (float)balon.maxSeviye;
			balon.saldiriGucu	= snrLvlDvdLmt * balon.maxSaldiri;
			balon.savunmaGucu	= snrLvlDvdLmt * balon.maxSaldiri;
			balon.uretimHizi		= snrLvlDvdLmt * balon.maxSaldiri;
		}
		// Havan
		else if(tur == Binalar.Havan) {
			havan.isimKey 		= "MortarName";
			// durum is true while the saved level is 0 and false once it is above 0. Only havan,
			// isinlama and dondurucu set it here.
			havan.durum 		= PlayerPrefs.GetInt("HavanAcik", 0) == 0 ? true : false;
			havan.seviye 		= PlayerPrefs.GetInt("HavanAcik", 0);
			havan.maxSeviye 		= 3;
			havan.maxSaldiri 		= 100.0f;
			havan.maxSavunma 		= 100.0f;
			havan.maxUretim 		= 100.0f;
			havan.fiyatTuru 		= Kaynak.Kristal;
			float snrLvlDvdLmt	= (float)havan.seviye / (float)havan.maxSeviye;
			havan.saldiriGucu	= snrLvlDvdLmt * havan.maxSaldiri;
			havan.savunmaGucu	= snrLvlDvdLmt * havan.maxSaldiri;
			havan.uretimHizi		= snrLvlDvdLmt * havan.maxSaldiri;
		}
		// Isinlama
		else if(tur == Binalar.Isinlama) {
			isinlama.isimKey 	= "TransporterName";
			// Same rule as havan: 0 on IsinlamaAcik makes durum true.
			isinlama.durum 		= PlayerPrefs.GetInt("IsinlamaAcik", 0) == 0 ? true : false;
			isinlama.seviye 		= PlayerPrefs.GetInt("IsinlamaAcik", 0);
			isinlama.maxSeviye 	= 3;
			isinlama.maxSaldiri 	= 100.0f;
			isinlama.maxSavunma 	= 100.0f;
			isinlama.maxUretim 	= 100.0f;
			isinlama.fiyatTuru 	= Kaynak.Kristal;
			float snrLvlDvdLmt	= (float)isinlama.seviye / (float)isinlama.maxSeviye;
			isinlama.saldiriGucu	= snrLvlDvdLmt * isinlama.maxSaldiri;
			isinlama.savunmaGucu	= snrLvlDvdLmt * isinlama.maxSaldiri;
			isinlama.uretimHizi	= snrLvlDvdLmt * isinlama.maxSaldiri;
		}
		// Dondurucu
		else if(tur == Binalar.Dondurucu) {
			dondurucu.isimKey 	= "FreezerName";
			// Same rule, applied to DondurucuAcik.
			dondurucu.durum 		= PlayerPrefs.GetInt("DondurucuAcik", 0) == 0 ? true : false;
			dondurucu.seviye 	= PlayerPrefs.GetInt("DondurucuAcik", 0);
			dondurucu.maxSeviye 	= 3;
			dondurucu.maxSaldiri 	= 100.0f;
			dondurucu.maxSavunma 	= 100.0f;
			dondurucu.maxUretim 	= 100.0f;
			dondurucu.fiyatTuru 	= Kaynak.Kristal;
			float snrLvlDvdLmt	= (float)dondurucu.seviye / (float)dondurucu.maxSeviye;
			dondurucu.saldiriGucu	= snrLvlDvdLmt * dondurucu.maxSaldiri;
			dondurucu.savunmaGucu	= snrLvlDvdLmt * dondurucu.maxSaldiri;
			dondurucu.uretimHizi	= snrLvlDvdLmt * dondurucu.maxSaldiri;
		}
		// Okcu
		else if(tur == Binalar.Okcu) {
			// The archer branch reads OkcuAcik and leaves durum unset, like kale and balon.
			okcu.isimKey 		= "ArcherName";
			okcu.seviye 		= PlayerPrefs.GetInt("OkcuAcik", 0);
			okcu.maxSeviye 		= 3;
			okcu.maxSaldiri 		= 100.0f;
			okcu.maxSavunma 		= 100.0f;
			okcu.maxUretim 		= 100.0f;
			okcu.fiyatTuru 		= Kaynak.Kristal;
			float snrLvlDvdLmt	= (float)okcu.seviye / (float)okcu.maxSeviye;
			okcu.saldiriGucu	= snrLvlDvdLmt * okcu.maxSaldiri;
			okcu.savunmaGucu	= snrLvlDvdLmt * okcu.maxSaldiri;
			okcu.uretimHizi		= snrLvlDvdLmt * okcu.maxSaldiri;
		}
	}
}
