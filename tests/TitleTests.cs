/*
 * Drives the title level through GameTest. Each test calls Start on title, optionally with prefs
 * text, then issues Do commands such as wait, point, click and send. It checks what was drawn,
 * heard or traced, along with the static GUITitleScreen, GUIOptions and Init fields. Some tests
 * restart the level, or go on into office2, to check that saved prefs and a loaded save carry
 * over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// Title level. Menu buttons sit at x 51 to 256, from y 269 down 77 apiece.
public class TitleTests : GameTest
{
	/// <summary>
	/// Each is a click near the left of its button box, spaced 77 pixels apart except the last step
	/// of 76. Quit is clicked at y 599, one row below Credits.
	/// </summary>
	const string NewGame = "click 150 292", LoadGame = "click 150 369", Options = "click 150 446", Credits = "click 150 522";

	[Fact]
	public void TitleOpensWithLogosMusicAndMenu()
	{
		Start("title");
		Do("wait 1");
		// At one second the music has started once, three faint blurred logos show, and every menu
		// button but no options panel is drawn. The extra logo's x offset must leave 0 within the
		// next ten 0.02 s steps.
		Assert.Equal(1, Heard("sound Main Camera title_music 1 loop"));
		Assert.Equal(3, Drawn("logo_blurred").Count);
		Assert.InRange(Drawn("logo_blurred")[0].color.a, 0.15f, 0.18f);
		foreach (string b in new[] { "button_newgame", "button_loadgame", "button_options", "button_credits", "button_quit" })
			Assert.Single(Drawn(b));
		Assert.Empty(Drawn("options_panel"));
		float balloonY = Drawn("balloon")[0].area.y;
		bool shook = false;
		for (int i = 0; i < 10; i++) { Do("wait 0.02"); shook |= Drawn("logo_blurred_extra")[1].area.x != 0f; }
		Assert.True(shook);

		// By about 1.9 s the blurred logos are gone while the extras remain. By 2.4 s only the
		// fully opaque normal logo is left, and the balloon has moved.
		Do("wait 0.9");
		Assert.Empty(Drawn("logo_blurred"));
		Assert.NotEmpty(Drawn("logo_blurred_extra"));
		Do("wait 0.5");
		Assert.Empty(Drawn("logo_blurred_extra"));
		Assert.Equal(1f, Drawn("logo_normal")[0].color.a);
		Assert.NotEqual(balloonY, Drawn("balloon")[0].area.y);
	}

	[Fact]
	public void HoverShowsTextureAndPlaysSoundOnce()
	{
		Start("title");
		Do("point 150 292", "wait 0.5");
		Assert.Single(Drawn("button_newgame_hover"));
		Assert.Equal(1, Heard("menu_hover"));
	}

	[Fact]
	public void NewGameFadesAndLoadsOffice()
	{
		Start("title");
		Do("wait 0.1", NewGame, "wait 1");
		Assert.Equal(1, Heard("stop Main Camera title_music"));
		Assert.Equal(1, Heard("sound button_newgame menu_start 1"));
		// One second after the click the fade is about half done, clicks are blocked and the
		// office is not yet loaded; it loads by 2.1 s.
		Assert.False(GUITitleScreen.canClick);
		Assert.InRange(Drawn("black")[0].color.a, 0.4f, 0.6f);
		Assert.Equal(0, Heard("load office2"));
		Do("wait 1.1");
		Assert.Equal(1, Heard("load office2"));
		Assert.Contains(Engine.objects, g => g.name == "Player");
	}

	[Fact]
	public void OptionsAreSavedAndReachTheOffice()
	{
		Start("title");
		Do("wait 0.1", Options, "wait 0.1");
		Assert.True(GUITitleScreen.optionsIsOpen);
		Assert.Single(Drawn("1024 x 768"));
		Do("click 790 175", "click 790 252", "click 475 400", "click 475 440", "wait 0.1");
		Assert.Single(Drawn("1280 x 720"));
		Assert.Contains(trace, t => t.Contains("quality "));
		Assert.True(GUIOptions.invertMouse && GUIOptions.SSAO && !GUIOptions.glow);
		Do("click 510 540");
		Assert.False(GUITitleScreen.optionsIsOpen);
		Assert.Contains(trace, t => t.Contains("prefs saved") && t.Contains("invert_y=1") && t.Contains("ssao=1") && t.Contains("glow=0"));
		Assert.Equal(1, Heard("resolution 1280x720 windowed"));

		// Restarting with null prefs text must keep the prefs just saved, since the checkboxes,
		// and later the office camera and effects, are expected to reflect them.
		Start("title", null);
		Do("wait 0.1", Options, "wait 0.1");
		Assert.Equal("checkbox_on", Get<GUIComponent>("options_checkbox_invertmouse").thisGUITexture.name);
		Assert.Equal("checkbox_off", Get<GUIComponent>("options_checkbox_glow").thisGUITexture.name);

		Start("office2", null, true);
		Do("wait 0.1");
		Assert.Equal(1, Obj("Main Camera").GetComponents<RotationMotor>()[0].invertAxis);
		Assert.Equal(1, Init.useSSAO);
		Assert.True(Get<SSAOEffect>("Main Camera").enabled);
		Assert.False(Get<BloomAndLensFlares>("Main Camera").enabled);
	}

	[Fact]
	public void LoadGameWithoutASave()
	{
		Start("title");
		Do("wait 0.1", LoadGame, "wait 0.1");
		Assert.Single(Drawn("No save points found."));
		Do("click 280 475", "wait 0.1");
		Assert.Null(Get<GUIPopup>("Main Camera"));
	}

	[Fact]
	public void LoadGameWithASave()
	{
		Start("title", "Scenario=3");
		Do("wait 0.1", LoadGame, "wait 0.1");
		Assert.Single(Drawn("Load the game from last save point?"));
		// This button closes the popup without loading: office2 has been loaded only once even
		// after the later confirming click.
		Do("click 350 475", "wait 1.1");
		Assert.Null(Get<GUIPopup>("Main Camera"));
		Do(LoadGame, "click 200 475", "wait 2.1");
		Assert.Equal(1, Heard("load office2"));
		Assert.True(Init.hasLoadedGame);
		Assert.Equal(3, Init.scenario);
		Assert.Null(Get<GUICellphone>("Main Camera"));
		Assert.Equal(0, Heard("phone_ringtone"));
	}

	[Fact]
	public void CreditsAndNotImplementedPopups()
	{
		Start("title");
		Do("wait 0.1", Credits, "wait 0.1");
		Assert.Contains(GUI.draws, d => d.text.StartsWith("Programming"));
		Do("click 430 255", "wait 0.1");
		Assert.Null(Get<GUIPopup>("Main Camera"));

		// While options are open, OpenCredits brings up no popup, yet NotImplemented still does.
		// That popup is closed by the same button point as the no-save popup.
		Do("wait 1", Options, "send button_credits OpenCredits", "wait 0.1");
		Assert.Null(Get<GUIPopup>("Main Camera"));
		Do("send button_credits NotImplemented", "wait 0.1");
		Assert.Single(Drawn("Not yet implemented."));
		Do("click 280 475", "wait 0.1");
		Assert.Null(Get<GUIPopup>("Main Camera"));
	}

	[Fact]
	public void Quit()
	{
		Start("title");
		Do("wait 0.1", "click 150 599");
		Assert.True(Engine.quit);
		Assert.Contains(trace, t => t.EndsWith(" quit"));
	}

	[Fact]
	public void CheckboxesStartFromSavedPrefsAndMissingKeysAreOff()
	{
		Start("title", "fullscreen=1\nuse_halos=0");
		Do("wait 0.1", Options, "wait 0.1");
		Assert.Equal("checkbox_on", Get<GUIComponent>("options_checkbox_fullscreen").thisGUITexture.name);
		Assert.Equal("checkbox_off", Get<GUIComponent>("options_checkbox_halos").thisGUITexture.name);
		// ssao has no key in the prefs text, so its box starts off, while use_halos=0 turns halos
		// off explicitly.
		Assert.Equal("checkbox_off", Get<GUIComponent>("options_checkbox_ssao").thisGUITexture.name);
		Assert.True(GUIOptions.fullscreen);
		Assert.False(GUIOptions.halos || GUIOptions.SSAO);
	}
}
