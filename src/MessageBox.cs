/*
 * Runs a single popup dialog through static state. One scene instance fills the static references
 * in Awake, and after that any code can call Show with a localization key, a button layout and an
 * alert style. Show clears both events first, so callers must subscribe to messageOk or
 * messageCancel after calling Show. Passing MessageBoxType.None plays the close animation instead,
 * and Dismiss, Ok and Cancel all close the popup this way.
 */
using System;
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    #region variables

    #region gui ref
    static AudioClip infoSound = null;
    static AudioClip questionSound;
    static AudioClip warningSound;

    /// <summary>
    /// These stay null until Awake runs, and every static method here uses them, so the component
    /// must be awake before Show is called.
    /// </summary>
    static GameObject messageBox;
    static GameObject btnOk;
    static GameObject btnCancel;
    static GameObject waiting;

    static UILabel messageText;

    static UILabel btnOkLabel;
    static UILabel btnCancelLabel;

    static UISprite messageIcon;
    #endregion

    static Animation anim;
    /// <summary>
    /// Holds the type passed to the most recent Show call, so it becomes None once the popup
    /// closes.
    /// </summary>
    public static MessageBoxType messageType;

    #endregion

    #region actions
    public static event Action messageOk;
    public static event Action messageCancel;
    #endregion

    /// <summary>
    /// Keeps the last non-null Localization.instance seen in Start or Show, so a later missing
    /// instance leaves the earlier one in use.
    /// </summary>
    static Localization Lang;

    void Awake()
    {
        infoSound = Resources.Load("Sounds/click") as AudioClip;
        questionSound = Resources.Load("Sounds/alert") as AudioClip;
        warningSound = Resources.Load("Sounds/warning") as AudioClip;

        // Child objects are found by exact name, so the prefab hierarchy must keep Popup with
        // ButtonOk, ButtonCancel, Waiting, Text and Icon beneath it.
        messageBox = transform.FindChild("Popup").gameObject;
        btnOk = messageBox.transform.FindChild("ButtonOk").gameObject;
        btnCancel = messageBox.transform.FindChild("ButtonCancel").gameObject;
        waiting = messageBox.transform.FindChild("Waiting").gameObject;

        messageText = messageBox.transform.FindChild("Text").GetComponent<UILabel>();
        btnOkLabel = btnOk.transform.FindChild("Text").GetComponent<UILabel>();
        btnCancelLabel = btnCancel.transform.FindChild("Text").GetComponent<UILabel>();

        messageIcon = messageBox.transform.FindChild("Icon").GetComponent<UISprite>();

        // Caches the legacy Animation component, which Show uses to play the popupOpen and
        // popupClose clips.
        anim = animation;
    }

    void Start()
    {
        if (Localization.instance != null)
        {
            Lang = Localization.instance;
        }
    }


    public static void Show(string messageKey, MessageBoxType type, AlertType alert)
    {
        // Runs before every other step, closing included, so handlers left from an earlier popup
        // can never fire for this one.
        ResetEvents();
        messageType = type;

        if (type != MessageBoxType.None)
        {
            if(Localization.instance != null)
            {
                Lang = Localization.instance;
            }

            anim.Play("popupOpen");

            messageText.text = Lang.Get(messageKey);

            // All three are hidden first and only the ones the type needs are enabled again, so
            // Wait, or any type no branch matches, shows no button.
            btnOk.SetActive(false);
            btnCancel.SetActive(false);
            waiting.SetActive(false);

            if (type == MessageBoxType.OkCancel)
            {
                // Two-button layouts put Ok at x = -100 and Cancel at x = 100 and keep y and z,
                // while the single-button layouts centre their button at x = 0.
                btnOk.transform.localPosition = new Vector3(-100, btnOk.transform.localPosition.y, btnOk.transform.localPosition.z);
                btnCancel.transform.localPosition = new Vector3(100, btnCancel.transform.localPosition.y, btnCancel.transform.localPosition.z);

                btnOkLabel.text = Lang.Get("Ok");
                btnCancelLabel.text = Lang.Get("Cancel");

                btnOk.SetActive(true); btnCancel.SetActive(true);
            }
            else if (type == MessageBoxType.YesNo)
            {
                btnOk.transform.localPosition = new Vector3(-100, btnOk.transform.localPosition.y, btnOk.transform.localPosition.z);
                btnCancel.transform.localPosition = new Vector3(100, btnCancel.transform.localPosition.y, btnCancel.transform.localPosition.z);

                btnOkLabel.text = Lang.Get("Yes");
                btnCancelLabel.text = Lang.Get("No");

                btnOk.SetActive(true); btnCancel.SetActive(true);
                // Of all the layouts, only YesNo sets timeScale back to 1 here.
                Time.timeScale = 1;
            }
            else if (type == MessageBoxType.OnlyOk)
            {
                btnOk.transform.localPosition = new Vector3(0, btnOk.transform.localPosition.y, btnOk.transform.localPosition.z);
                btnOkLabel.text = Lang.Get("Ok");
                btnOk.SetActive(true);
            }
            else if (type == MessageBoxType.OnlyCancel)
            {
                btnCancel.transform.localPosition = new Vector3(0, btnCancel.transform.localPosition.y, btnCancel.transform.localPosition.z);
                btnCancelLabel.text = Lang.Get("Cancel");
                btnCancel.SetActive(true);
            }
            else if (type == MessageBoxType.Wait)
            {
                waiting.SetActive(true);
            }

            // The icon is hidden only for Info. With AlertType.None it stays visible and no branch
            // below changes it, so it shows the sprite set last.
            messageIcon.gameObject.SetActive(alert == AlertType.Info ? false : true);
            if (alert == AlertType.Info)
            {
                // Coin and Cristal reuse the question sound, while Stars and Archer play no sound.
                SoundManager.PlayOneShot(infoSound);
            }
            else if (alert == AlertType.Question)
            {
                SoundManager.PlayOneShot(questionSound);
                messageIcon.spriteName = "mesaj_icon_soru";
                // After each sprite swap, MakePixelPerfect resizes the icon to the new sprite's
                // own size.
                messageIcon.MakePixelPerfect();
            }
            else if (alert == AlertType.Warning)
            {
                SoundManager.PlayOneShot(warningSound);
                messageIcon.spriteName = "mesaj_icon_dikkat";
                messageIcon.MakePixelPerfect();
            }
            else if (alert == AlertType.Stars)
            {
                messageIcon.spriteName = "mesaj_icon_yildizlar";
                messageIcon.MakePixelPerfect();
            }
            else if (alert == AlertType.Coin)
            {
                SoundManager.PlayOneShot(questionSound);
                messageIcon.spriteName = "mesaj_icon_altin";
                messageIcon.MakePixelPerfect();
            }
            else if (alert == AlertType.Cristal)
            {
                SoundManager.PlayOneShot(questionSound);
                messageIcon.spriteName = "mesaj_icon_kristal";
                messageIcon.MakePixelPerfect();
            }
            else if(alert == AlertType.Archer)
            {
                messageIcon.spriteName = "popup_okcu";
                messageIcon.MakePixelPerfect();
            }
        }
        else
        {
            // Closing leaves the text, buttons and icon as they are and only plays the close clip.
            anim.Play("popupClose");
        }
    }

    public static void Dismiss()
    {
        // Because Show clears the events first, dismissing drops both handlers without calling
        // either.
        MessageBox.Show(string.Empty, MessageBoxType.None, AlertType.None);
    }

    static void ResetEvents()
    {
        // Assigning null to an event from inside its own class removes all of its subscribers at
        // once.
        if (messageCancel != null) messageCancel = null;
        if (messageOk != null) messageOk = null;
    }

    /// <summary>
    /// The handler is taken before the close call clears it and runs after it, so a handler that
    /// opens a new popup leaves it open.
    /// </summary>
    static public void Ok()
    {
        Action handler = messageOk;
        SoundManager.PlayOneShot(infoSound);
        MessageBox.Show(string.Empty, MessageBoxType.None, AlertType.None);
        if (handler != null) handler();
    }
    static public void Cancel()
    {
        Action handler = messageCancel;
        SoundManager.PlayOneShot(infoSound);
        MessageBox.Show(string.Empty, MessageBoxType.None, AlertType.None);
        if (handler != null) handler();
    }

    void BtnOk()
    {
        MessageBox.Ok();
    }

    void BtnCancel()
    {
        // The time scale is reset before Cancel runs, so the cancel handler always starts with
        // timeScale at 1. BtnOk does not do this.
        Time.timeScale = 1;
        MessageBox.Cancel();
    }
}
