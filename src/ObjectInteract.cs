using UnityEngine;

/// <summary>
/// The main camera's other interaction beside doors: a short ray finds the chair or the water
/// cooler, and a click sits down or toggles the cooler.
/// </summary>
public class ObjectInteract : MonoBehaviour {
	
	public bool targetHit;
	public GameObject target;
	public float rayCastHitObject = 1.25f;
	
	private int layerMask = 1 << 15;
	
	void Update () {
		
		RaycastHit hit;
		target = null;
		
		if(Physics.Raycast(transform.position, transform.forward, out hit, rayCastHitObject, layerMask))
		{
			if(hit.collider.tag == "my_chair" || hit.collider.GetComponent<EnvironmentWaterCooler>() != null)
			{
				target = hit.collider.gameObject;
			}
		}
		targetHit = target != null;
		
		// The action cursor shows while aiming here; DoorDetectAndOpen sets it again for doors.
		Init.showActionCursor = targetHit;
		if(targetHit)
		{
			Init.cursor = 1;
		}
		
		if(targetHit && !Init.animationSequence && Input.GetMouseButtonDown(0))
		{
			if(target.tag == "my_chair")
			{
				PlayerMove player = transform.parent.GetComponent<PlayerMove>();
				if(!player.isSeatedInChair)
				{
					// The spot to stand up at is saved before sitting down.
					player.myLastPosition = player.transform.position;
					player.SitDown(player.sitSpeed);
				}
			}
			else
			{
				target.GetComponent<EnvironmentWaterCooler>().ToggleParticleSystem();
			}
		}
	}
}
