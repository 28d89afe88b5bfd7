using UnityEngine;

/// <summary>
/// Game state shared by the office level's scripts, with the hints and the how-to-play text; sits
/// on the main camera.
/// </summary>
public class Init : MonoBehaviour {
	
	//Game state, shared by all scripts:
	public static bool animationSequence;
	public static bool cutScene;
	public static bool intro;
	public static bool gameOver;
	public static bool showActionCursor;
	public static bool hasLoadedGame;
	public static int scenario;
	public static int cursor;
	public static int useSSAO;
	public static int useGlow;
	
	//Set in the scene:
	public AudioClip[] sound;
	public GameObject GUILayer3;
	public Texture guiBlackedOut;
	public GameObject widowInstance;
	//Cursor textures: 0 is the crosshair, Init.cursor picks the action cursor.
	public Texture[] cursors;
	
	public bool toogleInfo;
	public bool widowAppear;
	public bool widowIsInView;
	public bool hidingMode;
	
	//Hints by number, shown for a few seconds:
	private string[] hints = { "Click to open and close doors.", "", "Click to open and close drawers.", "", "Press SPACE to stand up." };
	private int hint = -1;
	private float hintTime;
	
	void Start () {
		//Apply the saved effect settings to this camera:
		useSSAO = PlayerPrefs.GetInt("ssao");
		useGlow = PlayerPrefs.GetInt("glow");
		GetComponent<SSAOEffect>().enabled = useSSAO == 1;
		GetComponent<BloomAndLensFlares>().enabled = useGlow == 1;
		
		// The fear meter only counts mouse movement while the cursor is locked.
		Screen.lockCursor = true;
	}
	
	public void ShowHints(int index)
	{
		hint = index;
		hintTime = Time.time + 4;
	}
	
	/// <summary>
	/// Ends the phone and starts the intro sequence as a cut scene.
	/// </summary>
	public void StartIntro()
	{
		audio.Stop();
		intro = false;
		scenario = 0;
		cutScene = true;
		animationSequence = true;
	}
	
	public void LoadGame()
	{
		scenario = PlayerPrefs.GetInt("Scenario");
		intro = false;
	}
	
	void OnGUI () {
		if(hint > -1 && Time.time < hintTime)
		{
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height - 100, 300, 30), hints[hint]);
		}
		
		//How to play, until a click:
		if(toogleInfo)
		{
			GUI.depth = -1;
			GUI.Box(new Rect(Screen.width/2 - 200, Screen.height/2 - 100, 400, 200), "How to play\nW A S D walk, Left Shift sprints.\nThe mouse looks around; click to use doors, drawers and things.\nSPACE stands up.\n\nClick to continue.");
			if(Event.current.type == EventType.MouseDown)
			{
				toogleInfo = false;
			}
		}
	}
}
