/*
 * Moves the player with a CharacterController and handles sitting in a chair, standing up and a
 * ray check for the widow. Walking is allowed only when every shared Init gate is off: cutscene,
 * animation sequence, game over and hiding. The player must also not be seated. Sprint doubles
 * speed for two seconds, then has a three-second cooldown. SitDown is called again each frame
 * until the player reaches the chair.
 */
using UnityEngine;
using System.Collections;

public class PlayerMove : MonoBehaviour {
	
	//Player Movement Variables
	public float speed = 0.5f;
	public Init initObj;
	public EnvironmentHiding hideObj;
	
	public float viewBob;
	public float viewBobZ;
	public float myHeight;
	public float myY;
	
	public Vector3 movement;
	public Vector3 movement2;
	public bool sprint = false;
	public bool canSprint = false;
	public CharacterController controller;
	
	public bool isSeatedInChair = false;
	private bool sitHintShown;
	public GameObject myChair;
	public bool isLookingAt;
	
	public Vector3 myLastPosition;
	public float sitSpeed = 5;
	
	private int layerMask = 1 << 15;
	
	void Start () {
		initObj = Camera.main.GetComponent<Init>();
		controller = GetComponent<CharacterController>();
		hideObj = Camera.main.GetComponent<EnvironmentHiding>();
		
		// myY, the starting height, is the base for both the seat height and the height on
		// standing.
		myHeight = controller.height;
		myY = transform.position.y;
		myChair = GameObject.FindGameObjectWithTag("my_chair");
		
		speed = 1.0f;
		canSprint = true;
	}
	

	void Update () {
		
		//SIT DOWN OR STAND UP
		
		if(isSeatedInChair){
			// Keeps calling SitDown each frame while x or z still differs from the chair's
			// position.
			if(transform.position.x != myChair.transform.position.x || transform.position.z != myChair.transform.position.z){
				SitDown(sitSpeed);
			}
		}
		
		if(isSeatedInChair){
			// While seated, the chair turns with the camera, offset by 90 degrees in yaw.
			myChair.transform.eulerAngles = new Vector3(myChair.transform.eulerAngles.x, Camera.main.transform.eulerAngles.y-90, Camera.main.transform.eulerAngles.z);
		
			// Standing needs a space release outside cutscenes, with no GUITerminal on the camera.
			if(Input.GetKeyUp("space") && !Init.cutScene && Camera.main.gameObject.GetComponent<GUITerminal>() == null)
			{
				// Standing needs the seated position to differ from the saved spot.
				if(transform.position.x != myLastPosition.x || transform.position.z != myLastPosition.z)
				{
					StandUp();
				}
			}
		}
		
		//DETECT WIDOW
		if(Camera.main.gameObject.name == "Main Camera" && Camera.main.GetComponent<Init>().widowAppear)
 		{
			RaycastHit hit;
					
			// Only a hit on the widow, on layer 15 within 20 units, sets the flag.
			if (Physics.Raycast(transform.position, Camera.main.transform.forward, out hit, 20, layerMask) && initObj.widowInstance != null)
			{
				// Another layer-15 object in front of the widow clears the flag.
				if(hit.transform == initObj.widowInstance.transform)
				{
					Camera.main.GetComponent<Init>().widowIsInView = true;
				}
				else
				{
					Camera.main.GetComponent<Init>().widowIsInView = false;
				}
			}
			else
			{
				Camera.main.GetComponent<Init>().widowIsInView = false;
			}
		}
		
		if(!Init.cutScene && !isSeatedInChair && !Init.animationSequence && !Init.gameOver && !initObj.hidingMode && !hideObj.isHiding)
		{
			//MOVEMENT
			
			movement = Vector3.zero;
			movement2 = Vector3.zero;
			
			// speed 2 lasts until StartSprint sets it back to 1 after two seconds. canSprint
			// returns three seconds later, so one sprint can start every five seconds.
			if(canSprint && Input.GetKeyDown(KeyCode.LeftShift) && !sprint)
			{
				speed = 2;
				canSprint = false;
				StartCoroutine(StartSprint());
				sprint = true;
			}
		
			// W or S sets movement, and A or D with them sets movement2; A or D alone sets movement.
			if (Input.GetKey(KeyCode.W))
			{
				movement = Vector3.forward;
	   		}
	 
			if(Input.GetKey(KeyCode.W))
			{
				movement = Vector3.forward;
				if(Input.GetKey(KeyCode.A))
				{
					movement2 = Vector3.left;
				}
			} 
	 
			if(Input.GetKey(KeyCode.W))
			{
				movement = Vector3.forward;
			 	if(Input.GetKey(KeyCode.D))
				{
					movement2 = Vector3.right;
				}
			} 
	 
			if(Input.GetKey(KeyCode.S))
			{
				movement = Vector3.back;
			}
	 
			if(Input.GetKey(KeyCode.S))
			{
				movement = Vector3.back;
				if(Input.GetKey(KeyCode.D))
				{
					movement2 = Vector3.right;
				}
			} 
	 
			if(Input.GetKey(KeyCode.S))
			{
				movement = Vector3.back;
				if(Input.GetKey(KeyCode.A))
				{
					movement2 = Vector3.left;
				}
			} 
	 
			if(Input.GetKey(KeyCode.A) && movement2 == Vector3.zero)
			{
				movement = Vector3.left;																	  
			}	
	 
			if(Input.GetKey(KeyCode.D) && movement2 == Vector3.zero)
			{
				movement = Vector3.right;
			} 
	 
			// Turns the local direction into world space. W plus A adds two unit vectors, giving a
			// diagonal of length about 1.41, so diagonal steps are faster.
			movement = transform.TransformDirection(movement + movement2);
			controller.SimpleMove(movement*speed);
		}
		
		// isLookingAt is cleared every frame outside cutscenes, so SitDown only turns to face the
		// screen during one.
		if(!Init.cutScene){
			isLookingAt = false;
		}
	}
	
	IEnumerator StartSprint()
	{
		yield return new WaitForSeconds(2f);
		sprint = false;
		speed = 1;
		yield return new WaitForSeconds(3f);
		canSprint = true;
	}
	
	public void SitDown(float sittingSpeed){
			
		if(isLookingAt){
			Camera.mainCamera.transform.LookAt(GameObject.Find("my_screen").transform);
			transform.eulerAngles = new Vector3(Camera.main.transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		}
		isSeatedInChair = true;
		// Collisions are off while seated, so the chair does not block the move onto it.
		controller.detectCollisions = false;
		// Moves part of the way to the chair each call, scaled by deltaTime and sittingSpeed; the
		// seat is 0.35 below standing height.
		transform.position = Vector3.Lerp(transform.position, new Vector3(myChair.transform.position.x, myY-0.35f, myChair.transform.position.z), Time.deltaTime * sittingSpeed);
		if(!sitHintShown){
			Camera.main.GetComponent<Init>().ShowHints(4);
			sitHintShown = true;
		}
		
		
	}
	
	public void StandUp(){
		// Lerp caps t at 1, so once Time.time reaches one second this places the player directly
		// at the saved spot.
		transform.position = Vector3.Lerp(transform.position, new Vector3(myLastPosition.x, myY, myLastPosition.z), Time.time);
			isSeatedInChair = false;
			controller.detectCollisions = true;
			// Resets sitSpeed to 5 for the next call to SitDown.
			sitSpeed = 5;
	}
}
