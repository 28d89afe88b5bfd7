/*
 * Builds the objects of the title and office levels in code, with the names, tags, layers and
 * field values that the game's scripts look up. Start gives Engine a callback that picks the level
 * builder by name, then starts the chosen level. Tex, Clip and Animate make named placeholder
 * assets, Element and Button lay out GUI objects at screen fractions, and Thing places usable
 * office objects on a ring around the player's start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part of the two levels: builds in code the objects that the scripts look up, as
/// the scenes would hold them. Textures, sounds and clips are blank placeholders with a name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Names for the slots of Init.sound that have one; the other slots of the 36 are named by
	/// index, so slot 7 becomes sound_7.
	/// </summary>
	static readonly Dictionary<int, string> sounds = new Dictionary<int, string>
	{
		[3] = "footstep_1", [4] = "footstep_2", [5] = "thunder_1", [6] = "thunder_2",
		[9] = "heartbeat", [15] = "phone_ringtone", [35] = "water_cooler"
	};

	/// Starts the program at a level ("title" or "office2").
	public static void Start(string level)
	{
		// Any name but "title" builds the office, so a mistyped level name gives the office rather
		// than an error.
		Engine.levels = name => { if (name == "title") Title(); else Office(); };
		Engine.Start(level);
	}

	static Texture Tex(string name, int width, int height) { return new Texture { name = name, width = width, height = height }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AnimationClip Animate(GameObject g, string name, float length, WrapMode wrapMode)
	{
		// Reuses the object's Animation if it has one, so every clip on an object goes into the
		// same component, and the first clip added becomes its default clip.
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = wrapMode };
		(g.GetComponent<Animation>() ?? g.AddComponent<Animation>()).AddClip(clip);
		return clip;
	}

	// Title: a GUI element sits at a 0 to 1 fraction of the screen.
	static GUIComponent Element(string name, float x, float y, Texture texture, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0f);
		g.AddComponent<GUITexture>().texture = texture;
		return g.AddComponent<GUIComponent>();
	}

	static void Button(string name, float x, float y, int width, int height, string tag = "options_components")
	{
		// Index 0 of btnTexture is the texture the element already shows, and index 1 is a hover
		// texture named with _hover. The default tag puts a button in the options group; the menu
		// buttons pass Untagged to stay out of it.
		GUIComponent c = Element(name, x, y, Tex(name, width, height), tag);
		c.isButton = true;
		c.btnTexture = new[] { c.guiTexture.texture, Tex(name + "_hover", width, height) };
	}

	static void Title()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		// GUITitleScreen.Start plays titleSound[0] looped on this object's AudioSource, so the
		// source is added alongside it.
		cam.AddComponent<AudioSource>();
		GUITitleScreen title = cam.AddComponent<GUITitleScreen>();
		title.titleSound = new[] { Clip("title_music"), Clip("menu_hover"), Clip("menu_start") };
		title.fadeTexture = Tex("black", 4, 4);

		foreach (string logo in new[] { "logo_blurred", "logo_blurred_extra", "logo_normal", "balloon" })
		{
			GUIComponent c = Element(logo, 0f, 0f, Tex(logo, 1024, 768));
			c.applyEffect = true;
			c.gameObject.AddComponent<GUIEffects>();
		}

		string[] menu = { "button_newgame", "button_loadgame", "button_options", "button_credits", "button_quit" };
		// Menu rows sit 0.1 apart, from y 0.35 for button_newgame to 0.75 for button_quit;
		// GUITitleScreen.Start finds button_loadgame by this name.
		for (int i = 0; i < menu.Length; i++) Button(menu[i], 0.05f, 0.35f + 0.1f * i, 200, 40, "Untagged");

		// The options panel, hidden by button_options at start.
		Element("options_panel", 0.3f, 0.15f, Tex("options_panel", 600, 400), "options_components").gameObject.AddComponent<GUIOptions>();
		string[] categories = { "category_res", "category_quality", "category_other" };
		for (int i = 0; i < categories.Length; i++) Element(categories[i], 0.32f, 0.2f + 0.1f * i, Tex(categories[i], 120, 30), "options_components");
		// Only the panel and the three categories carry the options tag at this point, so only
		// they become panel parts at depth 1; the arrows, checkboxes and OK button built below
		// keep the defaults.
		foreach (GUIComponent c in Engine.objects.Select(g => g.GetComponent<GUIComponent>()).Where(c => c != null && c.tag == "options_components"))
		{
			c.isPanel = true;
			c.drawDepth = 1;
		}
		// The arrow rows at 0.2 and 0.3 match the rows where GUIOptions prints the resolution and
		// the quality level.
		Button("options_arrow_left_res", 0.45f, 0.2f, 40, 40);
		Button("options_arrow_right_res", 0.75f, 0.2f, 40, 40);
		Button("options_arrow_left_quality", 0.45f, 0.3f, 40, 40);
		Button("options_arrow_right_quality", 0.75f, 0.3f, 40, 40);
		string[] boxes = { "fullscreen", "halos", "invertmouse", "ssao", "glow" };
		// All five checkboxes share this one pair, off at index 0 and on at index 1, and each
		// starts out showing off; they stack 0.05 apart, from 0.4 to 0.6.
		Texture[] checkbox = { Tex("checkbox_off", 32, 32), Tex("checkbox_on", 32, 32) };
		for (int i = 0; i < boxes.Length; i++)
		{
			GUIComponent c = Element("options_checkbox_" + boxes[i], 0.45f, 0.4f + 0.05f * i, checkbox[0], "options_components");
			c.isCheckbox = true;
			c.checkboxTexture = checkbox;
		}
		Button("options_ok_button", 0.45f, 0.68f, 100, 30);
	}

	// Office: things to use stand around the player at eye height, facing them, so that a turn of
	// the mouse (5 degrees a frame at Mouse X 1) aims at each.
	static GameObject Thing(string name, string tag, float angle, float distance = 1f)
	{
		GameObject g = new GameObject(name) { tag = tag, layer = 15 };
		// At angle 30 and distance 1, the yaw turns forward toward +x, so the thing stands at
		// about (0.5, 1.6, 0.87), at the player's eye height.
		g.transform.position = Quaternion.Euler(0f, angle, 0f) * Vector3.forward * distance + Vector3.up * 1.6f;
		g.transform.rotation = Quaternion.Euler(0f, angle + 180f, 0f);
		g.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
		g.AddComponent<AudioSource>();
		g.AddComponent<HighlightableObject>();
		return g;
	}

	static void Office()
	{
		// Action cameras and arms first: they update before Main Camera.
		GameObject[] action = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			action[i] = new GameObject("ActionCamera" + (i + 1));
			action[i].AddComponent<Camera>();
			action[i].AddComponent<CameraAnimation>().animationSequence = new[] { Animate(action[i], "closeup_" + (i + 1), 4f, WrapMode.Once) };
		}
		action[0].AddComponent<MotionBlur>();

		GameObject arms = new GameObject("Arms");
		Animate(arms, "arms_idle", 1f, WrapMode.Once);
		// ArmsAnimations stops these clips itself.
		arms.AddComponent<ArmsAnimations>().animationSequence = new[] { Animate(arms, "arms_reach", 2f, WrapMode.ClampForever), Animate(arms, "arms_drop", 2f, WrapMode.ClampForever) };
		GameObject flashlight = new GameObject("Flashlight");
		GameObject layer3 = new GameObject("GUILayer3");
		layer3.AddComponent<GUIEffects>();

		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(0f, 1.6f, 0f);
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayerMove>();
		// The player's motor is set to MouseX and the camera's, below, to MouseY; the camera, arms
		// and flashlight are children of the player, so they follow its rotation.
		player.AddComponent<RotationMotor>().axes = RotationMotor.rotationAxes.MouseX;

		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.parent = player.transform;
		arms.transform.parent = flashlight.transform.parent = cam.transform;
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		// The 22-second intro is the camera's first clip, so it is the default clip of the
		// camera's Animation, and it is also the camera's whole CameraAnimation sequence.
		AnimationClip intro = Animate(cam, "IntroAnimation", 22f, WrapMode.Once);
		Init init = cam.AddComponent<Init>();
		init.sound = Enumerable.Range(0, 36).Select(i => Clip(sounds.TryGetValue(i, out string n) ? n : "sound_" + i)).ToArray();
		init.GUILayer3 = layer3;
		init.guiBlackedOut = Tex("blacked_out", 1024, 768);
		// Index 1 is the hand that ObjectInteract selects through Init.cursor; index 0 is the
		// crosshair that GUICursor draws otherwise.
		init.cursors = new[] { Tex("crosshair", 16, 16), Tex("cursor_hand", 32, 32) };
		GUICellphone phone = cam.AddComponent<GUICellphone>();
		phone.textureToDraw = Tex("cellphone", 1024, 768);
		phone.notificationStyle = new GUIStyle();
		cam.AddComponent<Batteries>();
		cam.AddComponent<EnvironmentHiding>();
		CameraAnimation cameraAnimation = cam.AddComponent<CameraAnimation>();
		cameraAnimation.animationSequence = new[] { intro };
		cameraAnimation.arms = new[] { arms, flashlight, null };
		RotationMotor look = cam.AddComponent<RotationMotor>();
		look.axes = RotationMotor.rotationAxes.MouseY;
		look.hand = flashlight;
		cam.AddComponent<ObjectInteract>();
		cam.AddComponent<SSAOEffect>();
		cam.AddComponent<BloomAndLensFlares>();

		// The things stand 45 degrees apart, from 30 to 300, one unit off, so nine frames of Mouse
		// X 1 turn from one to the next, and the chair and the cooler lie within ObjectInteract's
		// 1.25-unit ray.
		Thing("door_office", "door_unlocked", 30f).AddComponent<DoorInstance>();
		Thing("door_storage", "door_locked", 75f).AddComponent<DoorInstance>().lockedSound = Clip("door_locked");
		Thing("desk_drawer", "drawer", 120f).AddComponent<DrawerInstance>();
		Thing("desk_drawer_locked", "drawer_locked", 165f).AddComponent<DrawerInstance>();
		Thing("office_chair", "my_chair", 210f);
		GameObject cooler = Thing("water_cooler", "Untagged", 255f);
		cooler.AddComponent<ParticleEmitter>();
		cooler.AddComponent<EnvironmentWaterCooler>();
		init.widowInstance = Thing("widow", "Untagged", 300f, 5f);
		// The kitchen cupboards and drawers sit ten units away, between 335 and 360 degrees, well
		// beyond that ray.
		for (int i = 1; i <= 2; i++) Thing("kitchen_cupboard_" + i, "door_unlocked", 330f + 5f * i, 10f).AddComponent<DoorInstance>();
		for (int i = 1; i <= 3; i++) Thing("kitchen_drawer_" + i, "drawer", 345f + 5f * i, 10f).AddComponent<DrawerInstance>();
		new GameObject("my_screen");

		new GameObject("Directional light").AddComponent<Light>().intensity = 0.85f;
		for (int i = 1; i <= 2; i++) new GameObject("light_projector_" + i) { tag = "light_projector" }.AddComponent<Projector>();
		new GameObject("Thunder").AddComponent<EnvironmentThunder>();
		GameObject paper = new GameObject("printer_paper");
		paper.transform.position = new Vector3(0.3f, 1.535f, 6f);
		paper.AddComponent<PrinterPaper>();
		GameObject beam = new GameObject("light_beam");
		beam.transform.position = new Vector3(2f, 3f, 2f);
		beam.AddComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 1f, 0.8f, 0.5f));
		beam.AddComponent<LightBeam>().fadingLightBeams = true;
	}
}
