/*
 * Shows an upgrade popup for one game and upgrade level. initialize picks the icon, fills and
 * scales the three texts, enables the popup camera and sets the animator's Show flag. The
 * initialized flag limits that setup to once per showing. popupHidden clears the flag, the camera
 * and both animator flags, so the next initialize shows the popup again. The star, hide and sound
 * methods are public so other code can call them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupScript : MonoBehaviour {

    public Sprite[] upgradeIcons;
    public GameObject[] starObj;
    public Image boxIcon;
    public Text popupRibbonText;
    public Text popupTitle;
    public Text popupDesc;

    public Animator anim;
    public AudioSource upgradeSound, buttonPress;
    public Camera upgradePopUpCamera;
    public int gameId, upgradeLevel;
    private bool initialized;
    public bool popupShowing;
    private int ribbonFontSize, titleFontSize, descFontSize;

    void Awake()
    {
        // The inspector's sizes, which each show scales, so repeated shows do not compound.
        ribbonFontSize = popupRibbonText.fontSize;
        titleFontSize = popupTitle.fontSize;
        descFontSize = popupDesc.fontSize;
    }

    public void initialize(int id, int level)
    {
        gameId = id;
        upgradeLevel = level;

        // Icons are stored three per game, starting at game 1 level 1: gameId 1, level 1 gives
        // index 0, and gameId 2, level 3 gives 3*2+3-4 = 5.
        boxIcon.sprite = upgradeIcons[3 * gameId + upgradeLevel - 4];
        boxIcon.SetNativeSize();

        // When the popup is already up, a repeat call only swaps the icon and level; the texts and
        // the show animation wait until popupHidden resets the flag.
        if (!initialized)
        {
            float scaleFloat = LocalizationClass.GetTextScaleFloat();

            // ribbon text
            popupRibbonText.text = LocalizationClass.GetTextValue("Upgrade.Popup.Title");
            popupRibbonText.fontSize = (int)(ribbonFontSize * scaleFloat);

            // title
            popupTitle.text = LocalizationClass.GetTextValue("Game" + id + ".Title");
            popupTitle.fontSize = (int)(titleFontSize * scaleFloat);

            // desc
            popupDesc.text = LocalizationClass.GetTextValue("Upgrade.Popup.Desc");
            popupDesc.fontSize = (int)(descFontSize * scaleFloat);

            startShowAnim();
            popupShowing = true;
        }
        initialized = true;
    }

    public void activateStar()
    {
        // Uses the level stored by the last initialize, so level 1 lights starObj[0].
        starObj[upgradeLevel - 1].SetActive(true);
    }

    public void startShowAnim()
    {
        upgradePopUpCamera.enabled = true;
        anim.SetBool("Show", true);
    }

    public void startHideAnim()
    {
        anim.SetBool("Hide", true);
    }

    /// <summary>
    /// Undoes everything startShowAnim and initialize set up. Clearing both bools leaves the
    /// animator with neither Show nor Hide set for the next showing.
    /// </summary>
    public void popupHidden()
    {
        popupShowing = false;
        upgradePopUpCamera.enabled = false;
        initialized = false;
        anim.SetBool("Show", false);
        anim.SetBool("Hide", false);
    }

    public void playButtonSound()
    {
        buttonPress.Play();
    }

    public void playPopupSong()
    {
        upgradeSound.Play();
    }
}
