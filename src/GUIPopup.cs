/*
 * Holds a message box set up by FormatOptions and draws it on every GUI pass; button i sends
 * methodNames[i] to the receiver, so FormatOptions must run before the first draw.
 */
using UnityEngine;

/// <summary>
/// A message box with one button per label; a button sends its method name to the receiver.
/// </summary>
public class GUIPopup : MonoBehaviour
{
    private string message;
    private string[] buttonLabels;
    private string[] methodNames;
    private Vector2 position;
    private GameObject receiver;

    /// <summary>
    /// Labels and method names pair by index, so methodNames needs at least as many entries as
    /// buttonLabels.
    /// </summary>
    public void FormatOptions(string message, string[] buttonLabels, string[] methodNames, Vector2 position, GameObject receiver)
    {
        this.message = message;
        this.buttonLabels = buttonLabels;
        this.methodNames = methodNames;
        this.position = position;
        this.receiver = receiver;
    }

    void OnGUI()
    {
        GUI.depth = -2;
        GUI.Box(new Rect(position.x, position.y, 320, 240), message);

        for (int i = 0; i < buttonLabels.Length; i++)
        {
            // Buttons sit in one row 150 apart; the second starts at position.x + 170.
            if (GUI.Button(new Rect(position.x + 20 + i * 150, position.y + 190, 130, 30), buttonLabels[i]))
            {
                receiver.SendMessage(methodNames[i]);
            }
        }
    }
}
