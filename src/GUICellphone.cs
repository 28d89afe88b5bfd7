using System.Collections;
using UnityEngine;

/// <summary>
/// Intro phone screen shown for 15 seconds before the intro starts; when loading a save it loads at
/// once and removes itself.
/// </summary>
public class GUICellphone : MonoBehaviour
{
    public Texture textureToDraw;
    public GUILabelFade message_1;
    public GUILabelFade message_2;
    public GUIStyle notificationStyle;
    public int audioShots;

    void Start()
    {
        if(Init.hasLoadedGame)
        {
            GetComponent<Init>().LoadGame();
            // Removing the component means OnGUI never draws the phone for a loaded game.
            Destroy(GetComponent<GUICellphone>());
        }

        else
        {
            // Batteries are set only on a new game, so a loaded save keeps its own levels.
            GetComponent<Batteries>().SetBatteries();   // Set initial battery levels after a new game is started.

            // Init, use this hook so the code also works for loading a saved game.
            Init.intro = true;

            // Set audio on GUI.
            audio.clip = GetComponent<Init>().sound[15];
            audio.loop = true;
            audio.Play();

            // Hard draw a blacked out texture to prevent flashing when game starts.
            GetComponent<Init>().GUILayer3.GetComponent<GUIEffects>().NewDraw(GetComponent<Init>().guiBlackedOut, true, new Rect(0f, 0f, Screen.width, Screen.height),
                                                                                false, 5f, 2f, true, 0);

            // After 15 seconds StartIntro runs and this component removes itself, which ends the
            // phone drawing.
            StartCoroutine(EndMessage());
        }
    }

    void OnGUI()
    {
        // Draw cellphone background texture.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureToDraw);

        // Draw HIDDEN MESSAGE notification 1.
        GUI.Label(new Rect((0.370f * Screen.width), (0.44f * Screen.height), 200, 250), "Recieved 22:45\nOk, I see you soon!", notificationStyle);

        // Draw HIDDEN MESSAGE notification 2.
        GUI.Label(new Rect((0.450f * Screen.width), (0.62f * Screen.height), 200, 250), "Sent 23:59\nHey. Sorry, but I will be later than expected. Not sure when but I'll call u on my way home.", notificationStyle);
    }

    IEnumerator EndMessage()
    {
        yield return new WaitForSeconds(15.0f);
        GetComponent<Init>().StartIntro();
        Destroy(GetComponent<GUICellphone>());
    }
}
