using UnityEngine;

/// <summary>
/// A label that fades; the phone screen holds its two messages as these.
/// </summary>
public class GUILabelFade : MonoBehaviour {
}
