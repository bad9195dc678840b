/*
 * Shows the defeat panel. One second of scaled game time after the panel starts, time is frozen;
 * ButonYonlendir then shows the loading object and loads either the menu or the current level
 * again by build index.
 */
using UnityEngine;
using System.Collections;

public class PanelYenilgi : MonoBehaviour
{
    public GameObject loadingObj;
    #region Start
    void Start()
    {
        StartCoroutine("ZamanDursun");
    }
    #endregion
    #region ButonYonlendir
    private void ButonYonlendir(GameObject gelenGuton)
    {
        if (gelenGuton.name == "BtnKarargah")
        {
            loadingObj.SetActive(true);
            Application.LoadLevelAsync("Menu");
        }
        else if (gelenGuton.name == "BtnYeniden")
        {
            loadingObj.SetActive(true);
            Application.LoadLevelAsync(Application.loadedLevel);
        }
    }
    #endregion
    #region ZamanDursun
    private IEnumerator ZamanDursun()
    {
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
    }
    #endregion
}
