// Stand-ins for the outside Unity assets the game uses: the highlighting system's
// HighlightableObject and the image effects SSAOEffect, BloomAndLensFlares and MotionBlur. They
// render nothing; the effects are plain behaviours that are on or off.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	/// Whether On was called this frame, and with which colour.
	public bool on;
	public Color color;

	void Update() { on = false; }

	public void On(Color c)
	{
		on = true;
		color = c;
	}
}

public class SSAOEffect : MonoBehaviour { }
public class BloomAndLensFlares : MonoBehaviour { }
public class MotionBlur : MonoBehaviour { }
