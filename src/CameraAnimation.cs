using UnityEngine;

/// <summary>
/// Shared by the main camera and the action cameras; behaviour is chosen by the game object's name,
/// so renaming them in the scene changes what runs.
/// </summary>
public class CameraAnimation : MonoBehaviour {
	
	//List of all the animation clips available in this game object:
	public AnimationClip[] animationSequence;
	
	//Current animation time:
	public float anmTime;
	
	//GameObject Cameras:
	private bool startHowToPlay;
	
	public GameObject actionCamera1;
	public GameObject actionCamera2;
	public GameObject actionCamera3;
	
	public GameObject[] arms = new GameObject[3];
	
	void Start () {
	
		// Find only returns active objects, so the action cameras must be active in the scene when
		// this runs and are hidden straight after.
		if(this.gameObject.name == "Main Camera")
		{
			//establish and deactivate the action camera gameobjects, one after another
			actionCamera1 = GameObject.Find("ActionCamera1");
			actionCamera1.SetActive(false);
			actionCamera2 = GameObject.Find("ActionCamera2");
			actionCamera2.SetActive(false);
			actionCamera3 = GameObject.Find("ActionCamera3");
			actionCamera3.SetActive(false);
		}

	}
	

	void Update () {
		
		if(this.gameObject.name == "Main Camera")
		{
			// Assumes the main camera's Animation has a clip named "IntroAnimation"; other objects
			// skip this.
			anmTime = animation["IntroAnimation"].time;
		}
		
		//Determine which animation is available for playback, using a simple switch statement.
		if(Init.animationSequence){
			switch (Init.scenario){
				
				//Play the main intro when the game first loads:
				case 0:
					if(this.gameObject.name == "Main Camera")
					{	
						animation.clip = animationSequence[0];
						animation.Play();
					}
				break;
				
				//Action camera closeup for a point in scenario 12:
				case 12:
					if(this.gameObject.name == "ActionCamera1")
					{	
						animation.clip = animationSequence[0];
						animation.Play();
					}
				break;
			}
		}
		
		if(animation.isPlaying && this.gameObject.name == "Main Camera")
		{
			// Arms are hidden during the one-second window from 19 to 20 seconds of the intro, not
			// just one frame, so a dropped frame still catches it.
			if(animation["IntroAnimation"].time >= 19 && animation["IntroAnimation"].time < 20)
			{
				arms[0].SetActive(false);
				arms[1].SetActive(false);
			}
		}

		
		//Check to see if the animation is finished playing, and reset stuff.
		if(!animation.isPlaying && Init.animationSequence){
			// Runs the first frame no clip is playing while a sequence is flagged, ending both the
			// sequence and the cut scene.
			Init.animationSequence = false;
			Init.cutScene = false;
			
			animation.Stop();
			
			Camera.main.transform.localPosition = Vector3.zero;
			Camera.main.transform.localScale = Vector3.one;
			
			// The startHowToPlay flag makes the how-to-play info open only once, after the first
			// sequence ends in scenario 1.
			if(Init.scenario == 1 && !startHowToPlay)
			{
				Camera.main.GetComponent<Init>().toogleInfo = true;
				startHowToPlay = true;
			}
		}	
	}
	
	/// <summary>
	/// Hands view back from ActionCamera1 to the main camera in scenario 12, re-enabling the
	/// effects the player turned on. The tags are swapped so Camera.main resolves to the main
	/// camera again.
	/// </summary>
	public void DeactivateCamera()
	{
		if(this.gameObject.name == "ActionCamera1" && Init.scenario == 12)
		{
			if(Init.useSSAO == 1)
				GameObject.Find("Main Camera").GetComponent<SSAOEffect>().enabled = true;
			
			if(Init.useGlow == 1)
				GameObject.Find("Main Camera").GetComponent<BloomAndLensFlares>().enabled = true;
				
			this.gameObject.tag = "Untagged";
			GameObject.Find("Main Camera").tag = "MainCamera";
			GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
			
			this.gameObject.SetActive(false);
		}
	}
	
	public void DeactivateMotionBlur()
	{
		if(this.gameObject.GetComponent<MotionBlur>() != null)
		{
			this.gameObject.GetComponent<MotionBlur>().enabled = false;
		}
	}
	
}
