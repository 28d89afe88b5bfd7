using UnityEngine;
using System.Collections;

/// <summary>
/// Mouse look plus head bob and footstep sounds; on the main camera it also adds the interaction
/// components.
/// </summary>
public class RotationMotor : MonoBehaviour {
	
	private Init initObj;
	private PlayerMove player;
	
	public enum rotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	
	//Current rotation axis
	public rotationAxes axes = rotationAxes.MouseXAndY;
	
	//Sensitivity settings of the mouse
	public float sensitivityX = 5F;
	public float sensitivityY = 5F;

	//Invert Y Axis values: 0 = NO, 1 = YES
	public int invertAxis;
    
	//Bounds to limit movement on either axis
	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	//Real time rotations are affected by mouse positions
	private float rotationX = 0F;
	private float rotationY = 0F;
	
	//Quaternions are used to transform Euler angles into quaternion angles, to be applied onto the transform
	private Quaternion xQuaternion;
	private Quaternion yQuaternion;
	private Quaternion originalRotation;
	private Quaternion handOriginalRotation;
	
	public float viewBob;
	public float viewBobZ;
	public float bobSpeed;
	public float bobSpeedTilt;
	public float footSpeed;
	public bool soundFootsteps = false;
	
	public AudioClip[] footsteps = new AudioClip[2];
	
	public GameObject playerObj;
	
	public GameObject hand;
	public GameObject hand2;
	public GameObject hand3;
	public GameObject hand4;
	public GameObject hand5;
	public GameObject hand6;
	
	public Vector3 flashlightPos;
	
	//Called when scene starts:
	void Start (){
		
		//Check if we have a rigidbody component on our game object:
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
		
		//Initialize gameobjects:
		initObj = gameObject.GetComponent<Init>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
		playerObj = GameObject.FindGameObjectWithTag("Player");

		//Save our orientation:
		originalRotation = transform.localRotation;
		
		//Set default settings on axes:
		sensitivityX = 5F;
		sensitivityY = 5F;
		minimumX = -360F;
		maximumX = 360F;
		minimumY = -70F;
		maximumY = 70F;
		// Stored as 0 or 1; (1-2*invertAxis) then gives +1 or -1, so 1 flips the Y axis.
		invertAxis = PlayerPrefs.GetInt("invert_y");
		
		//Check for main camera, then add our extra components and assets:
		if(gameObject.tag == "MainCamera")
		{
			gameObject.AddComponent("DoorDetectAndOpen");
			gameObject.AddComponent("ShakeOMeter");
			gameObject.AddComponent("GUICursor");
			gameObject.AddComponent("AudioSource");
			
			handOriginalRotation = hand.transform.localRotation;
			footsteps = new AudioClip[] { Camera.main.GetComponent<Init>().sound[3], Camera.main.GetComponent<Init>().sound[4] };
			soundFootsteps = true;
		}
		
	}

	//Called once per render frame:
	void Update ()
	{
		
		// Bob is faster and tilts less while sprinting; footsteps come every 0.25s sprinting,
		// 0.75s walking.
		bobSpeed = player.sprint?14:0;
		bobSpeedTilt = player.sprint?2.5f:0;
		footSpeed = player.sprint?0.25f:0.75f;
		
		if(!player.isLookingAt && !Init.animationSequence && !Init.intro && !Init.gameOver)
		{
			//Rotate on both axes:
			if (axes == rotationAxes.MouseXAndY)
			{
				rotationX += Input.GetAxis("Mouse X") * sensitivityX;
				rotationY += (1-2*invertAxis) * Input.GetAxis("Mouse Y") * sensitivityY;
				
				rotationX = ClampAngle (rotationX, minimumX, maximumX);
				rotationY = ClampAngle (rotationY, minimumY, maximumY);

				xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
				yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
				
				transform.localRotation = originalRotation * xQuaternion * yQuaternion;
			}
			//Otherwise, rotate on individual axes:
			else if (axes == rotationAxes.MouseX)
			{
				rotationX += Input.GetAxis("Mouse X") * sensitivityX;
				
				rotationX = ClampAngle (rotationX, minimumX, maximumX);

				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);

				transform.localRotation = originalRotation * xQuaternion;

			}
			else
			{
				rotationY += (1-2*invertAxis) * Input.GetAxis("Mouse Y") * sensitivityY;
				// The bob is added to the view only, so it does not build into rotationY.
				rotationY = ClampAngle (rotationY, minimumY, maximumY);
				
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY + viewBobZ, Vector3.left);

				transform.localRotation = originalRotation * yQuaternion;
			}
		}
		
		if(gameObject.tag == "MainCamera")
		{
			//Move Camera Bob
			ViewBob();
			if(!Init.cutScene && !transform.parent.GetComponent<PlayerMove>().isSeatedInChair && !Init.animationSequence && !initObj.hidingMode)
			{
				if(Input.GetKey("w"))
				{
					// A step plays when the bob passes ±0.15; the flag and coroutine space steps
					// by footSpeed.
					if(viewBobZ > 0.15)
					{
						if(soundFootsteps == true)
						{
							audio.PlayOneShot(footsteps[0], 0.25f);
							soundFootsteps = false;
							StartCoroutine(FootStepSound());
						}
					}
					else if(viewBobZ < -0.15)
					{
						if(soundFootsteps == true)
						{
							audio.PlayOneShot(footsteps[1], 0.25f);
							soundFootsteps = false;
							StartCoroutine(FootStepSound());
						}
					}  
				}
			}
			
			if(Input.GetKeyUp(KeyCode.Space) && Application.isEditor) Screen.lockCursor = !Screen.lockCursor;
		}
		
	}

	/// <summary>
	/// Wraps one turn only, e.g. -370 becomes -10, then clamps to the range.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
	
	public void ViewBob()
	{
		if((Input.GetKey("w") || Input.GetKey("a") || Input.GetKey("s") || Input.GetKey("d"))
			&& !Init.cutScene &&  !initObj.hidingMode && !transform.parent.GetComponent<PlayerMove>().isSeatedInChair)
		{
			// Walking speed is (4-0)*0.35*4.5 = 6.3 degrees a frame; sprinting (1.5)*0.35*18.5 =
			// 9.7.
			viewBob = (viewBob + (4-bobSpeedTilt)*0.35f*(4.5f+bobSpeed))%360;
		}
		else
		{
			// When idle the phase falls by 15 a frame and snaps to 0 within 30, so the bob
			// settles.
			viewBob = viewBob - Mathf.Sign(viewBob)*15;
			if(Mathf.Abs(viewBob) <= 30){
				viewBob = 0;
			}
		}
		
		// Sine of the phase, divided by 6, keeps the bob within ±1/6.
		viewBobZ = Mathf.Sin(viewBob*Mathf.Deg2Rad)/6;
	}
	
	IEnumerator FootStepSound()
	{
		yield return new WaitForSeconds(footSpeed);
		soundFootsteps = true;
	}
}
