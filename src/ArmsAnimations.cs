using UnityEngine;

/// <summary>
/// Plays one of two arm clips while Init.animationSequence is set; anmIndex -1 means no clip is
/// chosen.
/// </summary>
public class ArmsAnimations : MonoBehaviour {
	
	//List of all the animation clips available in this game object:
	public AnimationClip[] animationSequence;
	
	//Current animation time:
	public float anmTime;
	
	//Animation Index:
	public int anmIndex = -1;
	
	void Start () {
	
	}
	

	void Update () {
		
		//Determine which animation is available for playback, using a simple switch statement.
		if(Init.animationSequence)
		{
			switch (anmIndex)
			{
				case 0:
					animation.clip = animationSequence[0];
					animation.Play();
					break;
				
				case 1:
					animation.clip = animationSequence[1];
					animation.Play();
					break;
			}
			
			// Mirrors the playing clip's time so other scripts can read progress.
			anmTime = animation[animation.clip.name].time;
		}
		
		//Check to see if the current animation clip has finished playing.
		if(animation.isPlaying && animation[animationSequence[anmIndex].name].time >= animation[animationSequence[anmIndex].name].length)
		{
			animation.Stop();
		}
		
		//Check to see if the animation is finished playing, and reset stuff.
		if(!animation.isPlaying && Init.animationSequence && anmIndex > -1)
		{
			Init.animationSequence = false;			
			Camera.main.transform.localPosition = Vector3.zero;
			Camera.main.transform.localScale = Vector3.one;
			
			// Clip 1 ends the arms sequence for good, so the whole arms object is switched off.
			if(anmIndex == 1)
			{
				gameObject.SetActiveRecursively(false);
			}
			anmIndex = -1;
		}
	}
}
