/*
 * Runs the main menu as a string-driven state machine in OnGUI. The states are a title with a
 * progress bar that fills over the first ten seconds of play time, the main menu, a
 * control-settings screen, a help screen and an exit dialog. Start seeds the "TurnControl" and
 * "MusicOn" preferences and starts or stops this object's AudioSource to match. Each screen's
 * buttons either change Status or write PlayerPrefs values that other scenes also read. The Status
 * blocks are checked in order within one OnGUI call, so a change made by an earlier block can draw
 * the next screen in the same pass.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MainMenuOld : MonoBehaviour
{
    /// <summary>
    /// Title image, shown only on the loading screen.
    /// </summary>
    public Texture2D tittle;

    public Texture2D progressBarEmpty;

    public Texture2D progressBarFull;

    /// <summary>
    /// Fill fraction of the loading bar, recomputed every frame in Update; any value above 1 ends
    /// the loading screen.
    /// </summary>
    private float progress;

    private Vector2 pos;

    private Vector2 size;

    /// <summary>
    /// Latch that makes the loading-to-menu switch happen only once. Afterwards progress stays
    /// above 1, so Status can return to "loading" without being pushed back to the menu.
    /// </summary>
    private bool ProgressTime;

    /// <summary>
    /// Current screen: "loading", "mainmenu", "control", "help" or "exit". Any other value draws
    /// nothing beyond the skin assignment.
    /// </summary>
    private string Status;

    public GUISkin guiSkin;

    public Texture2D texTitle;

    public Texture2D texMusicOn;

    public Texture2D texMusicOff;

    public Texture2D controlSimple;

    public Texture2D controlSimpleSelected;

    public Texture2D controlTilt;

    public Texture2D controlTiltSelected;

    public Texture2D settingsMenuBG;

    public Texture2D HelpBG;

    public Texture2D settingsMenuTittle;

    public Texture2D texBack;

    public Texture2D help;

    public Texture2D ExitDialog;

    private AudioClip clicksound;

    public virtual void Start()
    {
        // Bar position and size are fixed when the scene starts, so later screen size changes are
        // not picked up.
        this.pos = new Vector2(Screen.width * 0.3f, Screen.height * 0.8f);
        this.size = new Vector2(Screen.width * 0.4f, Screen.height * 0.05f);
        this.Status = "loading";
        // Font size of custom style 0, used for the counters and the image buttons, scales with
        // the shorter screen side; a 1280x720 screen gives 720 / 22 = 32.
        this.guiSkin.customStyles[0].fontSize = Mathf.Min(Screen.width, Screen.height) / 22;
        this.clicksound = Resources.Load("click") as AudioClip;
        // Any value other than the two known control modes, including a missing key, becomes
        // "accelometer".
        if (PlayerPrefs.GetString("TurnControl") != "steering" && PlayerPrefs.GetString("TurnControl") != "accelometer")
        {
            PlayerPrefs.SetString("TurnControl", "accelometer");
        }

        // Only an exact "False" keeps the music off; a missing or other value is normalised to
        // "True" and the music plays. Saving here makes the value available to the level-select
        // screen, which reads the same key.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
            this.audio.Stop();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
            this.audio.Play();
        }
    }

    /// <summary>
    /// Time.time counts from the start of the game, not of this scene, so the bar fills over ten
    /// seconds of total play time: at 4 seconds progress is 0.4 and the bar is 40 percent full. If
    /// the scene opens after ten seconds, the first OnGUI moves straight to the menu.
    /// </summary>
    public virtual void Update() => this.progress = Time.time * 0.1f;

    public virtual void OnGUI()
    {
        if (this.Status == "loading")
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.15f, Screen.width * 0.5f, Screen.height * 0.25f), this.tittle);
            GUI.DrawTexture(new Rect(this.pos.x, this.pos.y, this.size.x, this.size.y), this.progressBarEmpty);
            // Clamp01 keeps the filled part within the empty bar once progress passes 1.
            GUI.DrawTexture(new Rect(this.pos.x, this.pos.y, this.size.x * Mathf.Clamp01(this.progress), this.size.y), this.progressBarFull);
        }

        // Runs on every GUI event whatever the current screen, but ProgressTime limits it to a
        // single switch.
        if (!(this.progress <= 1) && !this.ProgressTime)
        {
            this.Status = "mainmenu";
            this.ProgressTime = true;
        }

        // The skin is set after the loading block, so the loading screen is drawn with whatever
        // skin was active before.
        GUI.skin = this.guiSkin;
        if (this.Status == "mainmenu")
        {
            GUI.Label(new Rect(Screen.width * 0.01f, Screen.height * 0.02f, Screen.height * 0.3f, Screen.height * 0.35f), string.Empty, this.guiSkin.customStyles[5]);
            // Collected item counts from PlayerPrefs; a missing key shows 0.
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.061f, Screen.width * 0.1f, Screen.height * 0.1f), string.Empty + PlayerPrefs.GetInt("Pizza"), this.guiSkin.customStyles[0]);
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.17f, Screen.width * 0.1f, Screen.height * 0.1f), string.Empty + PlayerPrefs.GetInt("Donut"), this.guiSkin.customStyles[0]);
            GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.28f, Screen.width * 1f, Screen.width * 1f), string.Empty + PlayerPrefs.GetInt("IceCream"), this.guiSkin.customStyles[0]);
            // Play button: loads the level-select scene and starts the three-second spinner.
            if (GUI.Button(new Rect(Screen.width * 0.84f, Screen.height * 0.76f, Screen.width * 0.13f, Screen.width * 0.13f), string.Empty, this.guiSkin.customStyles[1]))
            {
                this.audio.PlayOneShot(this.clicksound);
                Application.LoadLevel("levelselection");
                this.StartCoroutine_Auto(showLoading());
            }

            // The button image reflects the saved setting. A click flips the preference, saves it
            // and stops or restarts the background music, so the next frame shows the other image.
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), this.texMusicOn, this.guiSkin.customStyles[0]))
                {
                    this.audio.PlayOneShot(this.clicksound);
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();
                    this.audio.Stop();
                }
            }
            else if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), this.texMusicOff, this.guiSkin.customStyles[0]))
            {
                this.audio.PlayOneShot(this.clicksound);
                PlayerPrefs.SetString("MusicOn", "True");
                PlayerPrefs.Save();
                this.audio.Play();
            }

            if (GUI.Button(new Rect(Screen.width * 0.03f, Screen.height * 0.76f, Screen.width * 0.13f, Screen.width * 0.13f), string.Empty, this.guiSkin.customStyles[2]))
            {
                this.audio.PlayOneShot(this.clicksound);
                this.Status = "control";
            }

            // This button only plays the click sound.
            if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, this.guiSkin.customStyles[3]))
            {
                this.audio.PlayOneShot(this.clicksound);
            }

            // Opens an external store page in the browser.
            if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.8f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, this.guiSkin.customStyles[4]))
            {
                this.audio.PlayOneShot(this.clicksound);
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games+Studio");
            }

            // Escape is checked only while the main menu is shown, and it switches to the exit
            // dialog.
            if (Input.GetKey(KeyCode.Escape))
            {
                this.Status = "exit";
            }
        }

        // Control settings: the "Selected" texture marks the active mode stored in "TurnControl",
        // and clicking either picture writes that mode and saves it.
        if (this.Status == "control")
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.5f, Screen.height * 0.25f), this.settingsMenuTittle);
            if (GUI.Button(new Rect(Screen.width * 0.04f, Screen.height * 0.87f, Screen.width * 0.125f, Screen.height * 0.125f), this.texBack, this.guiSkin.customStyles[0]))
            {
                this.audio.PlayOneShot(this.clicksound);
                this.Status = "mainmenu";
            }

            // Help can be reached only from the control screen, and its back button returns there.
            if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.87f, Screen.width * 0.125f, Screen.height * 0.125f), this.help, this.guiSkin.customStyles[0]))
            {
                this.audio.PlayOneShot(this.clicksound);
                this.Status = "help";
            }

            // Any value other than "steering" shows tilt as selected, which matches the default
            // that Start writes.
            if (PlayerPrefs.GetString("TurnControl") == "steering")
            {
                if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), this.controlSimpleSelected, this.guiSkin.customStyles[0]))
                {
                    this.audio.PlayOneShot(this.clicksound);
                    PlayerPrefs.SetString("TurnControl", "steering");
                    PlayerPrefs.Save();
                }

                if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), this.controlTilt, this.guiSkin.customStyles[0]))
                {
                    this.audio.PlayOneShot(this.clicksound);
                    PlayerPrefs.SetString("TurnControl", "accelometer");
                    PlayerPrefs.Save();
                }
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), this.controlSimple, this.guiSkin.customStyles[0]))
                {
                    this.audio.PlayOneShot(this.clicksound);
                    PlayerPrefs.SetString("TurnControl", "steering");
                    PlayerPrefs.Save();
                }

                if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.4f), this.controlTiltSelected, this.guiSkin.customStyles[0]))
                {
                    this.audio.PlayOneShot(this.clicksound);
                    PlayerPrefs.SetString("TurnControl", "accelometer");
                    PlayerPrefs.Save();
                }
            }
        }

        if (this.Status == "help")
        {
            GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width, Screen.height), this.HelpBG);
            if (GUI.Button(new Rect(Screen.width * 0.04f, Screen.height * 0.87f, Screen.width * 0.125f, Screen.height * 0.125f), this.texBack, this.guiSkin.customStyles[0]))
            {
                this.audio.PlayOneShot(this.clicksound);
                this.Status = "control";
            }
        }

        if (this.Status == "exit")
        {
            // Custom styles 7 and 8 are the confirm and cancel buttons. Confirm sets Status to
            // "loading" before quitting, and ProgressTime stops it from switching back to the
            // menu.
            GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.6f), this.ExitDialog);
            if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.45f, Screen.width * 0.125f, Screen.width * 0.125f), string.Empty, this.guiSkin.customStyles[7]))
            {
                this.audio.PlayOneShot(this.clicksound);
                this.Status = "loading";
                Application.Quit();
            }

            if (GUI.Button(new Rect(Screen.width * 0.57f, Screen.height * 0.45f, Screen.width * 0.125f, Screen.width * 0.125f), string.Empty, this.guiSkin.customStyles[8]))
            {
                this.audio.PlayOneShot(this.clicksound);
                this.Status = "mainmenu";
            }
        }
    }

    /// <summary>
    /// Same spinner as on the level-select screen, but held for three seconds.
    /// </summary>
    public virtual IEnumerator showLoading()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(3f);
        Handheld.StopActivityIndicator();
    }
}
