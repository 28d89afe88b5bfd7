using UnityEngine;

/// <summary>
/// A door that swings open and shut through iTween; its tag follows, so OpenAll finds shut doors.
/// A locked door answers an attempt with its locked sound.
/// </summary>
public class DoorInstance : MonoBehaviour {
	
	public bool isOpen;
	public bool open;
	public bool close;
	public bool attemptOpen;
	public iTween.EaseType easeType = iTween.EaseType.easeOutCubic;
	public float doorSpeed = 18;
	public float openAngle = 90;
	public AudioClip lockedSound;
	
	private float closedAngle;
	
	void Start () {
		closedAngle = transform.localRotation.eulerAngles.y;
	}
	
	void Update () {
		if(attemptOpen)
		{
			attemptOpen = false;
			audio.PlayOneShot(lockedSound);
		}
	}
	
	public void OpenDoor()
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", closedAngle + openAngle, "speed", doorSpeed, "easetype", easeType, "islocal", true));
		isOpen = true;
		open = true;
		gameObject.tag = "door_unlocked_open";
	}
	
	public void CloseDoor()
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", closedAngle, "speed", doorSpeed, "easetype", easeType, "islocal", true));
		isOpen = false;
		close = true;
		gameObject.tag = "door_unlocked";
	}
}
