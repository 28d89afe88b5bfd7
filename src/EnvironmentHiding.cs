using UnityEngine;

/// <summary>
/// Whether the player is hiding; walking stops while it is set.
/// </summary>
public class EnvironmentHiding : MonoBehaviour {
	
	public bool isHiding;
}
