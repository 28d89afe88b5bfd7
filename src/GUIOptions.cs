using UnityEngine;

/// <summary>
/// The options panel: checkbox flags, quality and resolution choices, saved for the next start and
/// for the office level.
/// </summary>
public class GUIOptions : MonoBehaviour
{
    public static bool fullscreen;
    public static bool halos;
    public static bool invertMouse;
    public static bool SSAO;
    public static bool glow;

    public Resolution[] resolutions;
    public int resolutionIndex;

    public static void DecreaseQualityLevel() { QualitySettings.DecreaseLevel(); }
    public static void IncreaseQualityLevel() { QualitySettings.IncreaseLevel(); }

    /// <summary>
    /// Reads the screen's modes and selects the one it runs at.
    /// </summary>
    public void GetResolutions()
    {
        resolutions = Screen.resolutions;

        for (int i = 0; i < resolutions.Length; i++)
        {
            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height) { resolutionIndex = i; }
        }
    }

    public void DecreaseResolution() { if (resolutionIndex > 0) { resolutionIndex--; } }
    public void IncreaseResolution() { if (resolutionIndex < resolutions.Length - 1) { resolutionIndex++; } }

    /// <summary>
    /// Writes the keys that GUIComponent.SetInitValues, RotationMotor and Init read, then applies
    /// the chosen resolution.
    /// </summary>
    public void SaveSettings()
    {
        PlayerPrefs.SetInt("fullscreen", fullscreen ? 1 : 0);
        PlayerPrefs.SetInt("use_halos", halos ? 1 : 0);
        PlayerPrefs.SetInt("invert_y", invertMouse ? 1 : 0);
        PlayerPrefs.SetInt("ssao", SSAO ? 1 : 0);
        PlayerPrefs.SetInt("glow", glow ? 1 : 0);
        PlayerPrefs.Save();

        Screen.SetResolution(resolutions[resolutionIndex].width, resolutions[resolutionIndex].height, fullscreen);
    }

    void OnGUI()
    {
        if (GUITitleScreen.optionsIsOpen)
        {
            GUI.depth = -1;
            GUI.Label(new Rect(0.5f * Screen.width, 0.2f * Screen.height, 200, 30), resolutions[resolutionIndex].width + " x " + resolutions[resolutionIndex].height);
            GUI.Label(new Rect(0.5f * Screen.width, 0.3f * Screen.height, 200, 30), QualitySettings.names[QualitySettings.GetQualityLevel()]);
        }
    }
}
