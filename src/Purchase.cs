/*
 * Runs two shop popups. One trades crystals for coins using the balances on Security. The other
 * sells crystal packs through the IAP plugin. Start configures IAP and requests product data.
 * Opening a popup fills its price labels from Setting constants and plays the open animation. A
 * successful trade changes the balances, refreshes the same popup with the upgrade animation and
 * asks menuScript to redraw the resource counters. A coin trade the player can't afford closes the
 * popup and shows the shortage warning after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class Purchase : MonoBehaviour {
	
	public MenuScript menuScript;
	public Animation magazaAltinAnim;
	public UILabel magazaAltinBtn1;
	public UILabel magazaAltinBtn2;
	public UILabel magazaAltinBtn3;
	public UILabel magazaAltinBtn4;
	public Animation magazaKristalAnim;
	public UILabel magazaKristalBtn1;
	public UILabel magazaKristalBtn2;
	public UILabel magazaKristalBtn3;
	public UILabel magazaKristalBtn4;
		
	public GameObject loading;
	static System.Action<List<IAPProduct>> db;
	
	string[] iosProductIds = {
		"anotherProduct",
		"tt",
		"testProduct",
		"sevenDays",
		"oneMonthSubsciber"
	};
	/// <summary>
	/// Passed as the Android list in Start; Satinal maps button numbers 1 to 4 onto these same four
	/// ids in order.
	/// </summary>
	string[] androidSkus = {
		"kristal_100",
		"kristal_500",
		"kristal_1000",
		"kristal_2000"
	};
	
	// Use this for initialization
	void Start () {
		var publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		IAP.init(publicKey);
		
		// The callback only logs and the productList is not kept, so the crystal popup's prices
		// come from the Setting constants rather than from the store.
		IAP.requestProductData( iosProductIds, androidSkus, productList => {
			Debug.Log( "Product list received" );
		});
	}
	
	/// <summary>
	/// Opens the coin popup; false selects popupOpen instead of popupUpgrade in MagazaAltinHazirla.
	/// </summary>
	public void MagazaAltinAc() {
		MagazaAltinHazirla(false);
	}
	
	public void MagazaKristalAc() {
		MagazaKristalHazirla(false);
	}
	
  //                                                                                    Altin Magaza Hazirlama //
 //########################################################################################################## //
	public void MagazaAltinHazirla(bool update) {
		// Labels show the crystal cost of each coin pack, read from the Setting constants 10, 100,
		// 500 and 1000.
		magazaAltinBtn1.text = Setting.magazaAltinFiyat1.ToString();
		magazaAltinBtn2.text = Setting.magazaAltinFiyat2.ToString();
		magazaAltinBtn3.text = Setting.magazaAltinFiyat3.ToString();
		magazaAltinBtn4.text = Setting.magazaAltinFiyat4.ToString();
		// A label turns dark red when the crystal balance is below its cost; with 50 crystals,
		// packs 2 to 4 go red and pack 1 stays white.
		magazaAltinBtn1.color = Security.userCristal < Setting.magazaAltinFiyat1 ? new Color(0.8f, 0f, 0f, 1f) : Color.white;
		magazaAltinBtn2.color = Security.userCristal < Setting.magazaAltinFiyat2 ? new Color(0.8f, 0f, 0f, 1f) : Color.white;
		magazaAltinBtn3.color = Security.userCristal < Setting.magazaAltinFiyat3 ? new Color(0.8f, 0f, 0f, 1f) : Color.white;
		magazaAltinBtn4.color = Security.userCristal < Setting.magazaAltinFiyat4 ? new Color(0.8f, 0f, 0f, 1f) : Color.white;
		// update is true only when called after a purchase, so an open popup replays popupUpgrade
		// instead of reopening.
		if(update)
			magazaAltinAnim.Play("popupUpgrade");
		else
			magazaAltinAnim.Play("popupOpen");
	}
	
	public void MagazaAltinKapat() {
		magazaAltinAnim.Play("popupClose");
	}
	
  //                                                                                Altin Magazadan Satin Alma //
 //########################################################################################################## //
	public void SatisAltin1() {
		// Deducts before crediting, and each Security setter writes PlayerPrefs at once; with 30
		// crystals this pack leaves 20 and adds 1000 coins.
		if(Security.userCristal >= Setting.magazaAltinFiyat1) {
			Security.userCristal -= Setting.magazaAltinFiyat1;
			Security.userCoin += 1000;
		} else {
			// On a shortage the popup closes first and the warning follows 0.15 s later through
			// Invoke; return skips the refresh below.
			MagazaAltinKapat();
			Invoke("YetersizKristalUyari", 0.15f);
			return;
		}
		// Redraws the labels and colours against the new balance, then lets the menu refresh its
		// counters.
		MagazaAltinHazirla(true);
		menuScript.KaynakYenile();
	}
	
	public void SatisAltin2() {
		// Same flow as SatisAltin1: 100 crystals for 12500 coins.
		if(Security.userCristal >= Setting.magazaAltinFiyat2) {
			Security.userCristal -= Setting.magazaAltinFiyat2;
			Security.userCoin += 12500;
		} else {
			MagazaAltinKapat();
			Invoke("YetersizKristalUyari", 0.15f);
			return;
		}
		MagazaAltinHazirla(true);
		menuScript.KaynakYenile();
	}
	
	public void SatisAltin3() {
		// Same flow: 500 crystals for 75000 coins.
		if(Security.userCristal >= Setting.magazaAltinFiyat3) {
			Security.userCristal -= Setting.magazaAltinFiyat3;
			Security.userCoin += 75000;
		} else {
			MagazaAltinKapat();
			Invoke("YetersizKristalUyari", 0.15f);
			return;
		}
		MagazaAltinHazirla(true);
		menuScript.KaynakYenile();
	}
	
	public void SatisAltin4() {
		// Same flow: 1000 crystals for 200000 coins.
		if(Security.userCristal >= Setting.magazaAltinFiyat4) {
			Security.userCristal -= Setting.magazaAltinFiyat4;
			Security.userCoin += 200000;
		} else {
			MagazaAltinKapat();
			Invoke("YetersizKristalUyari", 0.15f);
			return;
		}
		MagazaAltinHazirla(true);
		menuScript.KaynakYenile();
	}
	
  //                                                                                Kristal Magaza Hazirlama //
 //########################################################################################################## //
	public void MagazaKristalHazirla(bool update) {
		// These prices are floats, so 0.99f prints as "0.99". No affordability colouring is
		// applied here because these packs are paid through the store.
		magazaKristalBtn1.text = Setting.magazaKristalFiyat1.ToString();
		magazaKristalBtn2.text = Setting.magazaKristalFiyat2.ToString();
		magazaKristalBtn3.text = Setting.magazaKristalFiyat3.ToString();
		magazaKristalBtn4.text = Setting.magazaKristalFiyat4.ToString();
		if(update)
			magazaKristalAnim.Play("popupUpgrade");
		else
			magazaKristalAnim.Play("popupOpen");
	}
	
	public void MagazaKristalKapat() {
		magazaKristalAnim.Play("popupClose");
	}
	
  //                                                                                Kristal Magazadan Satin Alma //
 //########################################################################################################## //
	public void SatisKristal1() {
		// Each button passes its pack number, and Satinal maps it to a product id.
		Satinal(1);
	}
	
	public void SatisKristal2() {
		Satinal(2);
	}
	
	public void SatisKristal3() {
		Satinal(3);
	}
	
	public void SatisKristal4() {
		Satinal(4);
	}
	
	public void Satinal(int a) {
		// The loading overlay stays up until the purchase callback hides it, whichever way the
		// purchase ends.
		loading.SetActive(true);
		// An a outside 1 to 4 leaves productId empty, and that empty id is still sent to the
		// store.
		string productId = string.Empty;
		if(a == 1) productId = "kristal_100";
		if(a == 2) productId = "kristal_500";
		if(a == 3) productId = "kristal_1000";
		if(a == 4) productId = "kristal_2000";
		
		// The callback works out the crystal amount from the captured productId, so kristal_500
		// adds 500. Crystals are credited and the popup refreshed only when didSucceed is true.
		IAP.purchaseNonconsumableProduct( productId, didSucceed => {
			int kristal = 0;
			if(productId == "kristal_100") kristal = 100;
			if(productId == "kristal_500") kristal = 500;
			if(productId == "kristal_1000") kristal = 1000;
			if(productId == "kristal_2000") kristal = 2000;
			if(didSucceed) {
				Security.userCristal += kristal;
				MagazaKristalHazirla(true);
				menuScript.KaynakYenile();
			}
			
			// Runs on both outcomes, so a failed or cancelled purchase still hides the overlay.
			loading.SetActive(false);
		});
	}
	
	// Yetersiz kristal uyarisi
	void YetersizKristalUyari() {
		// If several failed trades queued this warning, the first one to run cancels the rest, so
		// the menu shows it once.
		CancelInvoke("YetersizKristalUyari");
		menuScript.YetersizKristalUyari();
	}
}
