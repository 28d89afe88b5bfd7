/*
 * Draws one title-screen element with immediate-mode GUI and gives it behaviour chosen by its
 * GameObject name. Start sets up logos through GUIEffects, removes the GUITexture after taking its
 * texture, and loads checkbox states from PlayerPrefs. Each OnGUI call recomputes the draw
 * rectangle and tracks hover for buttons and checkboxes. On a left click it dispatches by name to
 * menu actions, options arrows or a setting toggle. Open panels and popups are tracked through
 * static flags on GUITitleScreen, so every element shares that state, and popups call back into
 * this class by method name.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GUIComponent : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake and used by ToggleOptions to refresh resolutions when the panel opens or
    /// save settings when it closes.
    /// </summary>
    private GUIOptions optionsObj;
    // Button settings.
    public Texture[] btnTexture = new Texture[2];
    /// <summary>
    /// Index 1 means checked: SetInitValues picks it when the stored preference is 1, and each
    /// click swaps between the two.
    /// </summary>
    public Texture[] checkboxTexture = new Texture[2];

    public Texture thisGUITexture;
    /// <summary>
    /// Copied into GUI.depth just before this object draws.
    /// </summary>
    public int drawDepth;
    public Rect drawArea;
    /// <summary>
    /// When true, OnGUI does nothing, so the element neither draws nor reacts to the mouse.
    /// </summary>
    public bool applyEffect;
    public bool isButton;
    public bool isCheckbox;
    public bool isPanel;

    /// <summary>
    /// Set only for buttons and checkboxes; the click test reads it only after mouseOver, which
    /// stays false for every other element.
    /// </summary>
    private Event e;
    /// <summary>
    /// Latched hover flag: it stays true while the cursor remains inside drawArea, so the hover
    /// sound plays once per entry, and clicks are accepted only while it is set.
    /// </summary>
    private bool mouseOver;
    public GameObject[] optionsComponents;

    // calculate resolution dynamically.
    public float textureHeight;
    public float textureWidth;

    void Awake()
    {
        // IndexOf returns -1 when the name does not contain the text. Every element except the
        // load-game button therefore needs an object named options_panel with a GUIOptions
        // component.
        if (gameObject.name.IndexOf("button_loadgame") < 0)
            optionsObj = GameObject.Find("options_panel").GetComponent<GUIOptions>();    // Reference.
    }

    void Start()
    {
        // God forbidden trick. Loading new game and coming back to titlescreen generates options buttons. This hack fixes that problem.
        // Something must be wrong in this code, panel should only contain 'category_res', 'category_quality', 'category_other', 'options_ok_button'
        // once. Ridiculous but hey! It works this way .... for now.
        if (gameObject.name == "button_options")
        {
            // The list is stored on this button and read by ToggleOptions from other elements. It
            // is gathered before deactivation, because the tag search does not return inactive
            // objects.
            optionsComponents = GameObject.FindGameObjectsWithTag("options_components");

            foreach (GameObject optionsComponent in optionsComponents)
                optionsComponent.SetActive(false);
        }
        

         // Create components.
        gameObject.AddComponent<AudioSource>();
        audio.loop = false;

        // Provide option to change texture for element in editor.
        if (thisGUITexture == null) { thisGUITexture = guiTexture.texture; }

        if (gameObject.name == "logo_blurred") 
        {
            // Blurry, quick close, oneshot.
            GetComponent<GUIEffects>().NewDraw(thisGUITexture, false, new Rect(0f , 0f, Screen.width, Screen.height),
                                 false, 5f, 2f, true, -1);
        }

        // Same call as logo_blurred but with 2.5 instead of 2, plus the shake effect switched on.
        if (gameObject.name == "logo_blurred_extra") 
        {
            // Blurry, slow close, oneshot.
            GetComponent<GUIEffects>().NewDraw(thisGUITexture, false, new Rect(0f , 0f, Screen.width, Screen.height),
                                 false, 5f, 2.5f, true, -1);

            GetComponent<GUIEffects>().InitShakeTexture(true);
        }

        if (gameObject.name == "logo_normal")
        {
            // No processing, persists forever.
            GetComponent<GUIEffects>().NewDraw(thisGUITexture, false, new Rect(0f , 0f, Screen.width, Screen.height),
                                 false, 0f, 0f, false, 0);
            GetComponent<GUIEffects>().InitShakeTexture(false);

        }

        // Drawn like logo_normal, but with the float effect switched on.
        if (gameObject.name == "balloon")
        {
            GetComponent<GUIEffects>().NewDraw(thisGUITexture, false, new Rect(0f , 0f, Screen.width, Screen.height),
                                 false, 0f, 0f, false, 0);
            
            GetComponent<GUIEffects>().InitFloatTexture(true);
        }

        // Destroy main class texture.
        Destroy(GetComponent<GUITexture>());

        // Runs after thisGUITexture was taken from the GUITexture, so for the five checkbox names
        // the stored preference replaces that texture.
        SetInitValues();
    }

    /// <summary>
    /// Flips every options component listed on the button_options object and the shared
    /// optionsIsOpen flag. It then refreshes resolutions on open or saves settings on close. Both
    /// the options button and the OK button call it, so opening and closing stay paired.
    /// </summary>
    private void ToggleOptions()    // Script for enabling the options panel in main menu.
    {
        GameObject optionsButton = GameObject.Find("button_options");

        // Stop weird behaviour when choosing inverted screen and apply afterwards.
        foreach (GameObject optionsComponent in optionsButton.GetComponent<GUIComponent>().optionsComponents)    
            optionsComponent.SetActive(!optionsComponent.activeInHierarchy);

        GUITitleScreen.optionsIsOpen = !GUITitleScreen.optionsIsOpen;

        // Refresh options panel.
        if (GUITitleScreen.optionsIsOpen) { optionsObj.GetResolutions(); }
		else { optionsObj.SaveSettings(); }
    }

    public void OpenCredits()
    {
        // Create popup object.
        if (Camera.main.GetComponent<GUIPopup>() == null && !GUITitleScreen.optionsIsOpen)
        {
            GUITitleScreen.popupIsOpen = true;
            Camera.main.gameObject.AddComponent<GUIPopup>();

            Camera.main.gameObject.GetComponent<GUIPopup>().
                FormatOptions(  "Programming\n"+"   - Alex Carter\n"+
                                "Modelling & Level Design\n"+"   - Alex Carter\n"+
                                "Assistant Modelling\n"+"   - Sam Rivers\n"+
                                " Texture Design\n"+"   - Alex Carter\n"+
                                "Soundtrack & SFX\n"+"   - Sam Rivers\n"+
                                "Storyboard\n"+"   - Alex Carter, Sam Rivers", 
                                new string[] { "OK" }, new string[] { "CloseCredits" }, new Vector2(350, 50), this.gameObject);
        }
    }

    public void CloseCredits()
    {
        // Close popup.
        if (Camera.main.GetComponent<GUIPopup>() != null)
        {
            // Destroying the popup leaves popupIsOpen true; PopupIsClosed clears it one second
            // later.
            Destroy(Camera.main.GetComponent<GUIPopup>());
            StartCoroutine(PopupIsClosed());
        }
    }
    
    /// <summary>
    /// Same popup pattern as the credits but without the options check; its OK button calls
    /// CloseNA.
    /// </summary>
    public void NotImplemented()
    {
        // Create popup object.
        if (Camera.main.GetComponent<GUIPopup>() == null)
        {
            GUITitleScreen.popupIsOpen = true;
            Camera.main.gameObject.AddComponent<GUIPopup>();

            Camera.main.gameObject.GetComponent<GUIPopup>().
                FormatOptions("Not yet implemented.", 
                                new string[] { "OK" }, new string[] { "CloseNA" }, new Vector2(200, 270), this.gameObject);
        }
    }

    public void LoadGameDialogue()
    {
        if (Camera.main.GetComponent<GUIPopup>() == null)
        {
            GUITitleScreen.popupIsOpen = true;
            Camera.main.gameObject.AddComponent<GUIPopup>();

            // A save is recognised only by the presence of the Scenario key. The popup's callbacks
            // go to the title screen's load-game button instance rather than to this object.
            if (PlayerPrefs.HasKey("Scenario"))
            {
                Camera.main.gameObject.GetComponent<GUIPopup>().
                    FormatOptions("Load the game from last save point?",
                                    new string[] { "YES", "NO" }, new string[] { "LoadLastGame", "CloseNA" }, new Vector2(128, 270),
                                    Camera.main.GetComponent<GUITitleScreen>().loadGameButtonInstance);
            }

            else
            {
                Camera.main.gameObject.GetComponent<GUIPopup>().
                    FormatOptions("No save points found.",
                                    new string[] { "OK" }, new string[] { "CloseNA" }, new Vector2(200, 270),
                                    Camera.main.GetComponent<GUITitleScreen>().loadGameButtonInstance);
            }
        }
    }

    public void LoadLastGame()
    {
        // Close popup.
        Init.hasLoadedGame = true;
        GUITitleScreen.popupIsOpen = false;
        Camera.main.GetComponent<GUITitleScreen>().FadeOut();
        Camera.main.GetComponent<GUITitleScreen>().audio.Stop();
        audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[2]);
        // Same two-second path as a new game. The difference is that Init.hasLoadedGame is true,
        // and GUICellphone's Start checks it to call LoadGame instead of playing the intro.
        StartCoroutine(NewGame());
    }
    
    public void CloseNA()
    {
        // Close popup.
        if (Camera.main.GetComponent<GUIPopup>() != null)
        {
            Destroy(Camera.main.GetComponent<GUIPopup>());
            StartCoroutine(PopupIsClosed());
        }
    }
    
    /// <summary>
    /// Keeps popupIsOpen true for one second after the popup is destroyed, so hover sounds and the
    /// options toggle, which test the flag, stay blocked for that second.
    /// </summary>
    IEnumerator PopupIsClosed()
    {
        yield return new WaitForSeconds(1f);
        GUITitleScreen.popupIsOpen = false;
    }

    /// <summary>
    /// Texture size is scaled by screen size, and transform.position is read as a screen fraction
    /// from the top-left. For example, a 128 by 256 texture on a 1280 by 720 screen becomes 138.24
    /// high and 327.68 wide, and x 0.5 puts its left edge at 640.
    /// </summary>
    void SetOrientation()
    {
        // Scale textures.
		textureHeight = (thisGUITexture.height) * 0.0015f * Screen.height;
		textureWidth = (thisGUITexture.width) * 0.001f * Screen.width;
        drawArea = new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height,  textureWidth, textureHeight);      
    }

    /// <summary>
    /// The two-second wait lets the fade and the start sound play before the level changes.
    /// </summary>
    IEnumerator NewGame()
    {
        yield return new WaitForSeconds(2f);
        StartGame();
    }

    void StartGame()
    {
        Application.LoadLevel("office2");    // load next level from menu.
    }

    /// <summary>
    /// Checkbox state comes from PlayerPrefs, and a missing key counts as unchecked. The static
    /// GUIOptions flag is set to match the drawn texture, so later clicks flip both together.
    /// </summary>
    void SetInitValues()
    {
        switch (gameObject.name)
        {
            case "options_checkbox_fullscreen":
                thisGUITexture = (PlayerPrefs.HasKey("fullscreen") && PlayerPrefs.GetInt("fullscreen") == 1) ? checkboxTexture[1] : checkboxTexture[0];
                GUIOptions.fullscreen = PlayerPrefs.HasKey("fullscreen") && PlayerPrefs.GetInt("fullscreen") == 1;
                break;

            case "options_checkbox_halos":
                thisGUITexture = (PlayerPrefs.HasKey("use_halos") && PlayerPrefs.GetInt("use_halos") == 1) ? checkboxTexture[1] : checkboxTexture[0];
                GUIOptions.halos = PlayerPrefs.HasKey("use_halos") && PlayerPrefs.GetInt("use_halos") == 1;
                break;

            case "options_checkbox_invertmouse":
                thisGUITexture = (PlayerPrefs.HasKey("invert_y") && PlayerPrefs.GetInt("invert_y") == 1) ? checkboxTexture[1] : checkboxTexture[0];
                GUIOptions.invertMouse = PlayerPrefs.HasKey("invert_y") && PlayerPrefs.GetInt("invert_y") == 1;
                break;

            case "options_checkbox_ssao":
                thisGUITexture = (PlayerPrefs.HasKey("ssao") && PlayerPrefs.GetInt("ssao") == 1) ? checkboxTexture[1] : checkboxTexture[0];
                GUIOptions.SSAO = PlayerPrefs.HasKey("ssao") && PlayerPrefs.GetInt("ssao") == 1;
                break;

            case "options_checkbox_glow":
                thisGUITexture = (PlayerPrefs.HasKey("glow") && PlayerPrefs.GetInt("glow") == 1) ? checkboxTexture[1] : checkboxTexture[0];
                GUIOptions.glow = PlayerPrefs.HasKey("glow") && PlayerPrefs.GetInt("glow") == 1;
                break;
        }
    }

    void OnGUI()
    {
        if (!applyEffect)                                           // Return if not applied.                           
        {
            // Recomputed on every GUI event, so after a resolution change the element moves and
            // resizes on the next call.
            SetOrientation();

            // Apply effects.
            if (isButton || isCheckbox)
            {
                e = Event.current;

                if (isButton)
                {
                    bool isContained = drawArea.Contains(e.mousePosition);      // For better overview.

                    if (!isContained)
                    {
                        thisGUITexture = btnTexture[0];
                        mouseOver = false;
                    }   

                    //Check if cursor is in object boundaries
                    else
                    {
                        thisGUITexture = btnTexture[1];

                        if (!mouseOver)
                        {
                            
                            // mouseOver becomes true only when the hover sound plays. While the
                            // options panel or a popup is open, a main-menu button cannot become
                            // hovered or clicked. Options components respond only while the panel
                            // is open and no popup is shown.
                            if (!GUITitleScreen.optionsIsOpen && !GUITitleScreen.popupIsOpen)
                            {
                                // Make the audiosource play only on our main menu panel.
                                if (this.tag == "Untagged")
                                {
                                    audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                                    mouseOver = true;   // Cursor moved from one button to next. Play sound.
                                }
                            }

                            else if (GUITitleScreen.optionsIsOpen && !(GUITitleScreen.popupIsOpen) && this.tag == "options_components")
                            {
                                audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                                mouseOver = true;   // Cursor moved from one button to next. Play sound.
                            }
                        }
                    }
                }
                else if (isCheckbox)
                {
                    bool isContained = drawArea.Contains(e.mousePosition);      // For better overview.

                    // Checkboxes latch mouseOver without a sound and without checking the options
                    // or popup flags.
                    if (!isContained)    // if not mouseover, no point in checking mouse clicks, but check mouseover.
                    {
                        mouseOver = false;
                    }

                    else
                    {
                        if (!mouseOver)
                        {
                            mouseOver = true;   // Cursor moved from one button to next. Checkbox texture get hover effect here.
                        }
                    }
                }
            }   // End references to usability classes.
            
            // Check if mouse is on top of button and clicked it, play sound.
            if (mouseOver && e.button == 0 && e.type == EventType.MouseDown && GUITitleScreen.canClick == true)   // If mouse button 0(LMB) is pressed when cursor is over an object.
            {
                // Reached on a left MouseDown while hovered and while GUITitleScreen.canClick is
                // true; the object's name picks the action.
                if (isButton)
                {
                    switch (gameObject.name)
                    {
                        case "button_newgame":
                            Camera.main.GetComponent<GUITitleScreen>().FadeOut();
                            Camera.main.GetComponent<GUITitleScreen>().audio.Stop();
                            audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[2]);
                            StartCoroutine(NewGame());
                            break;

                        case "button_quit":
                            Application.Quit();
                            break;

                        case "button_options":
                            // This button opens or closes the panel only while no popup is shown;
                            // the OK button inside the panel toggles without that check.
                            if (!GUITitleScreen.popupIsOpen) { ToggleOptions(); }    
                            break;

                        case "button_loadgame":
                            LoadGameDialogue();            
                            break;

                        case "button_credits":
                            if (!GUITitleScreen.optionsIsOpen) { OpenCredits(); } 
                            break;

                        case "options_ok_button":
                            ToggleOptions();                // Toggle panel off.
                            break;

                        case "options_arrow_left_quality":
                            // The quality arrows call static GUIOptions methods, while the
                            // resolution arrows below look up the options_panel instance on each
                            // click.
                            GUIOptions.DecreaseQualityLevel();
                            break;

                        case "options_arrow_right_quality":
                            GUIOptions.IncreaseQualityLevel();
                            break;

                        case "options_arrow_left_res":      // Decrease resolution.
                            GameObject.Find("options_panel").GetComponent<GUIOptions>().DecreaseResolution();
                            break;

                        case "options_arrow_right_res":     // Increase resolution.
                            GameObject.Find("options_panel").GetComponent<GUIOptions>().IncreaseResolution();
                            break;
                    }
                }

                // Evaluate checkboxes.
                else if (isCheckbox)
                {
                    // The swap happens before the name switch, so texture and static flag change
                    // on the same click. For example, an unchecked box showing index 0 switches to
                    // index 1 and its flag becomes true.
                    thisGUITexture = thisGUITexture == checkboxTexture[0] ? checkboxTexture[1] : checkboxTexture[0];

                    switch (gameObject.name)
                    {
                        case "options_checkbox_fullscreen":
                            audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                            GUIOptions.fullscreen = !GUIOptions.fullscreen;         // Toggle fullscreen.
                            break;

                        case "options_checkbox_halos":
                            audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                            GUIOptions.halos = !GUIOptions.halos;                   // Toggle halos.
                            break;

                        case "options_checkbox_invertmouse":
                            audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                            GUIOptions.invertMouse = !GUIOptions.invertMouse;       // Invert mouse.
                            break;

                        case "options_checkbox_ssao":
                            audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                            GUIOptions.SSAO = !GUIOptions.SSAO;                     // Toggle Screen space ambient occlusion.
                            break;

                        case "options_checkbox_glow":
                            audio.PlayOneShot(Camera.main.GetComponent<GUITitleScreen>().titleSound[1]);
                            GUIOptions.glow = !GUIOptions.glow;                     // Toggle glow.
                            break;
                    }
                }
            }

            // Set per element right before drawing, so drawDepth decides the order in which
            // GUIComponents overlap.
            GUI.depth = drawDepth;
            GUI.DrawTexture(drawArea , thisGUITexture);	            // Draw object.
        }
    }
}
