using UnityEngine;

/// <summary>
/// Headquarters menu: shows the coin and crystal balance and the not-enough-crystals warning, and
/// opens the gold shop when a battle's gold exit flagged it.
/// </summary>
public class MenuScript : MonoBehaviour {

	public UILabel altinLBL, kristalLBL;
	public Purchase purchase;

	void Awake()
	{
		// The previous scene may have left the game paused.
		Time.timeScale = 1;
	}

	void Start()
	{
		KaynakYenile();
		if(PlayerPrefs.GetString("hangiPanelAcik") == "altin") {
			PlayerPrefs.SetString("hangiPanelAcik", "");
			purchase.MagazaAltinAc();
		}
	}

	public void KaynakYenile()
	{
		altinLBL.text = string.Format("{0:0,0}", Security.userCoin);
		kristalLBL.text = Security.userCristal.ToString();
	}

	public void YetersizKristalUyari()
	{
		MessageBox.Show("CristalIsNotEnough", MessageBoxType.OnlyOk, AlertType.Cristal);
	}
}
