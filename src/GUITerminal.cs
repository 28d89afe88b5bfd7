using UnityEngine;

/// <summary>
/// The computer terminal screen; while it is on the main camera the player cannot stand up.
/// </summary>
public class GUITerminal : MonoBehaviour {
}
