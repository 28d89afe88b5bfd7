using UnityEngine;

/// <summary>
/// Charge of the flashlight batteries, full when a new game starts.
/// </summary>
public class Batteries : MonoBehaviour {
	
	public float[] batteryLevels = new float[3];
	
	public void SetBatteries()
	{
		for(int i = 0; i < batteryLevels.Length; i++)
		{
			batteryLevels[i] = 100f;
		}
	}
}
