/*
 * Shows the level-select screen. Start loads textures into the inspector-assigned GUIStyles,
 * applies the saved music setting and reads the highest unlocked level from PlayerPrefs. OnGUI
 * then redraws the background, header, back button and level grid on every GUI event.
 * LevelsWithLocks compares each level number with highest_level_achieved and draws either a
 * clickable button or a locked box with a lock icon. Choosing a level, the back button or Escape
 * plays the click sound, starts the Handheld spinner coroutine and loads the named scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelsScript : MonoBehaviour
{
    /// <summary>
    /// Full-screen background style; Start assigns it no texture, so only its inspector-set
    /// appearance is used.
    /// </summary>
    public GUIStyle mLevelBgStyle;

    public GUIStyle mLevelsHeaderStyle;

    public GUIStyle mLevel1Style;

    public GUIStyle mLevel2Style;

    public GUIStyle mLevel3Style;

    public GUIStyle mLevel4Style;

    public GUIStyle mLevel5Style;

    public GUIStyle mLevel6Style;

    public GUIStyle mLevel7Style;

    public GUIStyle mLevel8Style;

    public GUIStyle mLevel9Style;

    public GUIStyle mBackButtonStyle;

    /// <summary>
    /// Screen size is captured once in Start and used for every OnGUI layout except the first box,
    /// which reads Screen directly.
    /// </summary>
    private int w;

    private int h;

    /// <summary>
    /// Level button size as fractions of screen width and height, set in the constructor; 0.12 of a
    /// 1280-pixel-wide screen gives a 153.6-pixel button.
    /// </summary>
    private float mLevelWidth;

    private float mLevelHeight;

    public GUIStyle mLockStyle;

    public GUIStyle mLockLevelStyle;

    /// <summary>
    /// Lock icon size as fractions of the screen; the icon is drawn over the lower middle of a
    /// locked level box.
    /// </summary>
    private float mLockWidth;

    private float mLockHeight;

    private AudioSource audioSource;

    private Texture2D mLoading;

    /// <summary>
    /// Set when a level button is clicked, after which OnGUI draws the loading texture near the
    /// bottom; it is never reset in this class.
    /// </summary>
    private bool isLoading;

    /// <summary>
    /// Highest unlocked level read from PlayerPrefs; each level N from 2 to 6 is clickable only
    /// when this value is at least N.
    /// </summary>
    public int highest_level_achieved;

    public AudioClip clicksound;

    public LevelsScript()
    {
        this.mLevelWidth = 0.12f;
        this.mLevelHeight = 0.2f;
        this.mLockWidth = 0.04f;
        this.mLockHeight = 0.06f;
    }

    public virtual void Start()
    {
        this.w = Screen.width;
        this.h = Screen.height;
        AdsManager.ShowBanner();
        // Any stored value other than "True", including a missing key, pauses all audio through
        // the global listener.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }

        this.mLevelsHeaderStyle.normal.background = Resources.Load<Texture2D>("ribbon");
        this.mLoading = Resources.Load<Texture2D>("LOADING");
        this.mBackButtonStyle.normal.background = Resources.Load<Texture2D>("back");
        this.mLevel1Style.normal.background = Resources.Load<Texture2D>("Unlocked_level");
        this.mLevel1Style.hover.background = Resources.Load<Texture2D>("unlocked_level_hover");
        this.mLevel1Style.fontSize = this.GetFontSize(18);
        this.mLevel1Style.fontStyle = FontStyle.Bold;
        this.mLevel1Style.alignment = TextAnchor.MiddleCenter;
        this.mLockLevelStyle.normal.background = Resources.Load<Texture2D>("locked_level");
        this.mLockLevelStyle.fontSize = this.GetFontSize(18);
        this.mLockLevelStyle.fontStyle = FontStyle.Bold;
        this.mLockLevelStyle.alignment = TextAnchor.MiddleCenter;
        this.mLockStyle.normal.background = Resources.Load<Texture2D>("lock");
        // On a first run the key is missing and GetInt returns 0. The pref is set to 1 but the
        // field stays 0, which unlocks the same levels as 1 because every check asks for 2 or
        // more. The else branch rereads the same value.
        this.highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");
        if (this.highest_level_achieved == 0)
        {
            PlayerPrefs.SetInt("HighestLevelAchieved", 1);
        }
        else
        {
            this.highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");
        }

        // Loaded as a plain resource and cast with as, so the field is null if the asset is
        // missing or is not an AudioClip.
        this.clicksound = Resources.Load("click") as AudioClip;
    }

    public virtual void Update()
    {
        // Escape behaves like the back button and goes to the main menu scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.audio.PlayOneShot(this.clicksound);
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("mainmenu");
        }
    }

    public virtual void OnGUI()
    {
        // Plain default-skin box over the central 72 percent of the screen, drawn before the
        // full-screen background, which is drawn over it.
        GUI.Box(new Rect(Screen.width * 0.14f, Screen.height * 0.14f, Screen.width * 0.72f, Screen.height * 0.72f), string.Empty);
        GUI.Box(new Rect(0, 0, this.w, this.h), string.Empty, this.mLevelBgStyle);
        GUI.Box(new Rect(this.w * 0.275f, this.h * 0.1f, this.w * 0.45f, this.h * 0.2f), string.Empty, this.mLevelsHeaderStyle);
        if (GUI.Button(new Rect(this.w * 0.07f, this.h * 0.87f, this.w * 0.16f, this.h * 0.12f), string.Empty, this.mBackButtonStyle))
        {
            this.audio.PlayOneShot(this.clicksound);
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("mainmenu");
        }

        // Level buttons are drawn after the background and header so they sit on top, and the
        // loading texture is drawn last so nothing covers it.
        this.LevelsWithLocks();
        if (this.isLoading)
        {
            GUI.DrawTexture(new Rect(this.w * 0.35f, this.h * 0.87f, this.w * 0.3f, this.h * 0.1f), this.mLoading);
        }
    }

    public virtual void LevelsWithLocks()
    {
        // Level 1 is always available and has no lock check.
        if (GUI.Button(new Rect(this.w * 0.44f, this.h * 0.26f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "1", this.mLevel1Style))
        {
            this.audio.PlayOneShot(this.clicksound);
            this.isLoading = true;
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("1");
        }

        // Each later level follows the same pattern. Below the threshold it gets a non-interactive
        // box in the locked style plus a lock icon offset 0.07 of the width to the right;
        // otherwise it gets a button in the unlocked style that loads the scene named by the level
        // number. For example, a saved value of 3 unlocks levels 2 and 3 and keeps 4 to 6 locked.
        if (this.highest_level_achieved < 2)
        {
            GUI.Box(new Rect(this.w * 0.32f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "2", this.mLockLevelStyle);
            GUI.Box(new Rect(this.w * 0.39f, this.h * 0.56f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
        }
        else if (GUI.Button(new Rect(this.w * 0.32f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "2", this.mLevel1Style) && this.highest_level_achieved >= 2)
        {
            this.audio.PlayOneShot(this.clicksound);
            this.isLoading = true;
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("2");
        }

        if (this.highest_level_achieved < 3)
        {
            GUI.Box(new Rect(this.w * 0.56f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "3", this.mLockLevelStyle);
            GUI.Box(new Rect(this.w * 0.63f, this.h * 0.56f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
        }
        else if (GUI.Button(new Rect(this.w * 0.56f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "3", this.mLevel1Style) && this.highest_level_achieved >= 3)
        {
            this.audio.PlayOneShot(this.clicksound);
            this.isLoading = true;
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("3");
        }

        // Second row: levels 4, 5 and 6 sit at 0.2, 0.44 and 0.68 of the width and at 0.66 of the
        // height.
        if (this.highest_level_achieved < 4)
        {
            GUI.Box(new Rect(this.w * 0.2f, this.h * 0.66f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "4", this.mLockLevelStyle);
            GUI.Box(new Rect(this.w * 0.27f, this.h * 0.77f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
        }
        else if (GUI.Button(new Rect(this.w * 0.2f, this.h * 0.66f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "4", this.mLevel1Style) && this.highest_level_achieved >= 4)
        {
            this.audio.PlayOneShot(this.clicksound);
            this.isLoading = true;
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("4");
        }

        if (this.highest_level_achieved < 5)
        {
            GUI.Box(new Rect(this.w * 0.44f, this.h * 0.66f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "5", this.mLockLevelStyle);
            GUI.Box(new Rect(this.w * 0.51f, this.h * 0.77f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
        }
        else if (GUI.Button(new Rect(this.w * 0.44f, this.h * 0.66f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "5", this.mLevel1Style) && this.highest_level_achieved >= 5)
        {
            this.audio.PlayOneShot(this.clicksound);
            this.isLoading = true;
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("5");
        }

        if (this.highest_level_achieved < 6)
        {
            GUI.Box(new Rect(this.w * 0.68f, this.h * 0.66f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "6", this.mLockLevelStyle);
            GUI.Box(new Rect(this.w * 0.75f, this.h * 0.77f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
        }
        else if (GUI.Button(new Rect(this.w * 0.68f, this.h * 0.66f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), "6", this.mLevel1Style) && this.highest_level_achieved >= 6)
        {
            this.audio.PlayOneShot(this.clicksound);
            this.isLoading = true;
            this.StartCoroutine_Auto(showLoading());
            Application.LoadLevel("6");
        }
    }

    /// <summary>
    /// Integer division of the shorter screen side by Ratio, so text scales with the screen; on a
    /// 1280x720 screen with 18 this gives 720 / 18 = 40.
    /// </summary>
    public virtual int GetFontSize(int Ratio) => Mathf.Min(Screen.width, Screen.height) / Ratio;

    /// <summary>
    /// Shows the platform's large activity spinner for seven seconds and then hides it; it runs as
    /// a coroutine on this component.
    /// </summary>
    public virtual IEnumerator showLoading()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(7f);
        Handheld.StopActivityIndicator();
    }
}
