using UnityEngine;

/// <summary>
/// Title screen state on the main camera: the menu music, whether clicks are allowed and the fade
/// to black before a level loads.
/// </summary>
public class GUITitleScreen : MonoBehaviour
{
    public static bool optionsIsOpen;
    public static bool popupIsOpen;
    public static bool canClick;

    // 0 music, 1 hover and click, 2 start.
    public AudioClip[] titleSound;
    public GameObject loadGameButtonInstance;
    public Texture fadeTexture;
    private float fadeStart = -1f;

    void Start()
    {
        canClick = true;
        loadGameButtonInstance = GameObject.Find("button_loadgame");

        audio.clip = titleSound[0];
        audio.loop = true;
        audio.Play();
    }

    /// <summary>
    /// Fades to black over the 2 seconds before the level loads; no more clicks from here on.
    /// </summary>
    public void FadeOut()
    {
        canClick = false;
        fadeStart = Time.time;
    }

    void OnGUI()
    {
        if (fadeStart >= 0f)
        {
            GUI.depth = -10;
            GUI.color = new Color(0f, 0f, 0f, Mathf.Clamp((Time.time - fadeStart) / 2f, 0f, 1f));
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeTexture);
        }
    }
}
