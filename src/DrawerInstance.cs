using UnityEngine;

/// <summary>
/// A drawer that slides out while open is set and back in while close is set, at drawerSpeed
/// units a second; when the slide ends, isOpen follows and the interaction is over.
/// </summary>
public class DrawerInstance : MonoBehaviour {
	
	public bool isOpen;
	public bool open;
	public bool close;
	public bool isInteracting;
	public float drawerSpeed = 1;
	public float slideLength = 0.4f;
	
	private Vector3 closedPosition;
	
	void Start () {
		closedPosition = transform.localPosition;
	}
	
	void Update () {
		if(open || close)
		{
			Vector3 target = open ? closedPosition + transform.localRotation * Vector3.forward * slideLength : closedPosition;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, drawerSpeed * Time.deltaTime);
			
			if(transform.localPosition == target)
			{
				isOpen = open;
				open = false;
				close = false;
				isInteracting = false;
			}
		}
	}
	
	public void IsInteracting()
	{
		isInteracting = true;
	}
}
