/*
 * Highlights and toggles doors and drawers that the object is facing. Each frame it casts a short
 * ray on physics layer 15 and skips it while ObjectInteract already has a target. A hit object's
 * tag picks the highlight colour and the shared Init cursor state, and a left click toggles the
 * DoorInstance or DrawerInstance found on it. OpenAll opens a room's doors and drawers all at
 * once. ResetDoors then waits three seconds and puts the doors' easing and speed back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoorDetectAndOpen : MonoBehaviour {
	
	private ObjectInteract objectInteract;
	
	public GameObject targetDoor;
	public bool targetHit;
	public float rayCastHitDoor = 1.25f;
	public Quaternion startingRotation;
	
	private bool doorHintShown;
	private bool drawerHintShown;	
	
	public List<GameObject> allDoors;
	public List<GameObject> allDrawers;
	
	/// <summary>
	/// Bit 15 set, so the raycasts here only hit colliders on physics layer 15.
	/// </summary>
	private int layerMask = 1 << 15;
	
	void Start () {
		allDoors = new List<GameObject>();
		allDrawers = new List<GameObject>();
		objectInteract = GetComponent<ObjectInteract>();
	}

	void Update () {
		
		RaycastHit hit;
		Transform hitTransform = null;
		
		if(Application.isEditor)
		{
			Debug.DrawRay(transform.position, Vector3.forward*(rayCastHitDoor), Color.red);
		}
		
		// A hit counts only when ObjectInteract has no target of its own, so the two scripts never
		// both claim the same frame.
		if (Physics.Raycast(transform.position, transform.forward, out hit, rayCastHitDoor, layerMask) && !objectInteract.targetHit)
		{
			if(Application.isEditor)
			{
				Debug.DrawRay(transform.position, Vector3.forward*(rayCastHitDoor), Color.green);
			}
			
        	targetHit = true;
			hitTransform = hit.collider.transform;
    	}
		else
		{
        	targetHit = false;	
		}
    	
		if(targetHit && !Init.animationSequence)
		{
			// Is null only when the raycast missed, and in that case targetHit is already false.
			if (hitTransform != null)
			{	
				HighlightableObject highlight = hitTransform.GetComponent<HighlightableObject>();
			
				if (highlight != null)                                                        
				{
					switch (hitTransform.tag)
					{
						// Any other tag on a highlightable object hides the action cursor.
						default:
							Init.showActionCursor = false;
							break;							
						//Unlocked door:
						case "door_unlocked":
							highlight.On(Color.yellow);
							Init.showActionCursor = true;
							Init.cursor = 1;
							// The door hint is shown only the first time an unlocked door is aimed
							// at.
							if(!doorHintShown)
							{
								gameObject.GetComponent<Init>().ShowHints(0);
								doorHintShown = true;
							}
							break;
							
						//Unlocked door (open):
						case "door_unlocked_open":
							highlight.On(Color.yellow);
							Init.showActionCursor = true;
							Init.cursor = 1;
							break;
							
						//Locked door:
						case "door_locked":
							highlight.On(Color.red);
							Init.showActionCursor = true;
							Init.cursor = 1;
							break;
							
						//Unlocked drawer:	
						case "drawer":
							highlight.On(Color.yellow);
							Init.showActionCursor = true;
							Init.cursor = 1;
							if(!drawerHintShown)
							{
								gameObject.GetComponent<Init>().ShowHints(2);
								drawerHintShown = true;
							}
							break;
						
						//Locked drawer:
						case "drawer_locked":
							highlight.On(Color.red);
							Init.showActionCursor = true;
							Init.cursor = 1;
							break;
					}
				}
			}
			
			if(Input.GetMouseButtonDown(0) == true)
			{	
				// hit holds data here because targetHit is true only when the raycast succeeded
				// this frame.
				if(hit.collider.gameObject.GetComponent<DoorInstance>() != null || hit.collider.gameObject.GetComponent<DrawerInstance>() != null)
				{
					if(hit.collider.tag == "door_unlocked" || hit.collider.tag == "door_unlocked_open")
					{
						// Both unlocked tags go through this branch, so whether the click opens or
						// closes depends only on DoorInstance.isOpen.
						if(!hit.collider.gameObject.GetComponent<DoorInstance>().isOpen)
						{
							hit.collider.gameObject.GetComponent<DoorInstance>().OpenDoor();
							hit.collider.gameObject.GetComponent<DoorInstance>().close = false;
						}
						else
						{
							hit.collider.gameObject.GetComponent<DoorInstance>().open = false;
							hit.collider.gameObject.GetComponent<DoorInstance>().CloseDoor();
						}
					}
					else if(hit.collider.tag == "door_locked")
					{
						// A locked door is not opened here; it only gets a flag for DoorInstance
						// to act on.
						hit.collider.gameObject.GetComponent<DoorInstance>().attemptOpen = true;
					}
					
				
					// Clicks on a drawer that is still moving are ignored, so one movement cannot
					// be cut short by another.
					if(hit.collider.tag == "drawer" && !hit.collider.gameObject.GetComponent<DrawerInstance>().isInteracting)
					{
						hit.collider.gameObject.GetComponent<DrawerInstance>().IsInteracting();
						
						if(!hit.collider.gameObject.GetComponent<DrawerInstance>().isOpen)
						{
							hit.collider.gameObject.GetComponent<DrawerInstance>().open = true;
							hit.collider.gameObject.GetComponent<DrawerInstance>().close = false;
						}
						else
						{
							hit.collider.gameObject.GetComponent<DrawerInstance>().open = false;
							hit.collider.gameObject.GetComponent<DrawerInstance>().close = true;
						}
					}
				}
			}		
		}
    }
	
	public void OpenAll(string room)
	{
		// New lists on each call, so calling it again never adds the same objects twice; an
		// unknown room name leaves both lists empty.
		allDoors = new List<GameObject>();
		allDrawers = new List<GameObject>();
		
		switch(room)
		{
			//Kitchen Area/Loot Room:
			case "kitchen":
				
				GameObject[] taggedObjects = GameObject.FindGameObjectsWithTag("door_unlocked");
				for(int i = 0, length = taggedObjects.Length; i < length; i++)
				{
					// Only unlocked doors whose name contains "cupboard" are taken.
					if(taggedObjects[i].name.IndexOf("cupboard") >= 0)
					{
						allDoors.Add(taggedObjects[i]);
					}
				}
				
				taggedObjects = GameObject.FindGameObjectsWithTag("drawer");
				for(int i = 0, length = taggedObjects.Length; i < length; i++)
				{
					if(taggedObjects[i].name.IndexOf("kitchen_drawer") >= 0)
					{
						allDrawers.Add(taggedObjects[i]);
					}
				}
				
				for(int i = 0; i < allDrawers.Count; i++)
				{
					// Speeds are staggered by index, for example drawers 0, 1 and 2 get 0.75, 0.95
					// and 1.15.
					allDrawers[i].GetComponent<DrawerInstance>().drawerSpeed = 0.75f + (0.2f*i);
					allDrawers[i].GetComponent<DrawerInstance>().open = true;
				}
				
				for(int i = 0; i < allDoors.Count; i++)
				{
					// Elastic easing and speed 20 are used only for this burst, until ResetDoors
					// reverts them.
					allDoors[i].GetComponent<DoorInstance>().easeType = iTween.EaseType.easeOutElastic;
					allDoors[i].GetComponent<DoorInstance>().doorSpeed = 20;
					allDoors[i].GetComponent<DoorInstance>().OpenDoor();					
				}
				StartCoroutine(ResetDoors());
			break;
		}
	}
	
	IEnumerator ResetDoors()
	{
		// After three seconds, doors go back to cubic easing at speed 18, whatever allDoors holds
		// at that moment.
		yield return new WaitForSeconds(3);
		for(int i = 0; i < allDoors.Count; i++)
		{
			allDoors[i].GetComponent<DoorInstance>().easeType = iTween.EaseType.easeOutCubic;
			allDoors[i].GetComponent<DoorInstance>().doorSpeed = 18;
		}
	} 
}
