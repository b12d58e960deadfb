/*
 * Opens the character editor through girl generation's Customise in an unlocked build. It steps
 * through the item lines with the left and right arrows, then checks the saved girl's attributes
 * and the meshes and bone scales on the editor's model, and those carried into the game scene.
 * Text counts only UIControl_Text controls, in control order. Arrow moves the shared arrow
 * button's rectangle to the matching line's height before tapping it. Each tap runs one frame, so
 * the editor reacts before the next check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The character editor (scene 6) in the full version: its config pages change the saved girl, Done needs a name.
public class EditorTests
{
	[Fact]
	public void GirlGenerationsCustomiseOpensTheEditorWhoseChangesGoBackToTheGame()
	{
		OpenEditor();
		int style = GirlAttributes.GetMeshIndex(0);
		Color hair = GirlAttribTmp.LoadCol("HairColorRGB");
		int breasts = GirlAttributes.GetBoneMod("Breasts");

		Arrow("Style", true);
		Arrow("Colour", true);
		Arrow("Hair", true);
		Arrow("Face", true);
		Assert.Equal("Body", Text(0));
		Arrow("Breasts", false);

		// The style index wraps modulo BodyPartCount_0, so one right arrow at the last style gives
		// 0; mesh slot 8 follows slot 0.
		Assert.Equal((style + 1) % Config.GetInt("BodyPartCount_0"), GirlAttributes.GetMeshIndex(0));
		Assert.Equal(GirlAttributes.GetMeshIndex(0), GirlAttributes.GetMeshIndex(8));
		Assert.NotEqual(hair, GirlAttribTmp.LoadCol("HairColorRGB"));
		Assert.Equal(breasts - 10, GirlAttributes.GetBoneMod("Breasts"));
		// Left on Breasts lowers the bone mod by 10, and the left bone's x scale is 0.7 + 0.6 ×
		// mod / 100: a mod of 50 gives 1.0. It is compared to four decimals.
		Assert.Equal(0.7f + 0.6f * (breasts - 10) / 100, Girl().Find("B_Pelvis/B_Abs/B_Chest/B_Boob_L").GetComponent<CharacterBoneMod>().mScale.x, 4);
		Assert.True(Renderer("Hair_0" + GirlAttributes.GetMeshIndex(0)).enabled);

		// Fifteen backspaces empty the name; with no name, Done stays disabled and the editor
		// stays loaded.
		EngineHost.Type("\b\b\b\b\b\b\b\b\b\b\b\b\b\b\b");
		Assert.Equal("", GirlAttributes.GetString("Name"));
		Tap(UISystem.GetControlByName("Editor_Done_Button").GetDimensions());
		EngineHost.Frames(10);
		Assert.Equal(Loader.SCENE_CHARACTEREDITOR, EngineHost.LoadedScene);
		Assert.False(UISystem.GetControlByName("Editor_Done_Button").IsEnabled());

		EngineHost.Type("Mia");
		Tap(UISystem.GetControlByName("Editor_Done_Button").GetDimensions());
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_GAME; i++) EngineHost.Frame();
		Assert.Equal(Loader.SCENE_GAME, EngineHost.LoadedScene);
		Assert.Equal("Mia", GirlAttributes.GetString("Name"));
		EngineHost.Frames(2);
		Transform girl = GameController.GetCharacter().GetTransform();
		// The game scene builds her from the saved attributes, so it shows the same hair mesh and
		// bone scale.
		Assert.True(girl.Find("Hair_0" + ((style + 1) % Config.GetInt("BodyPartCount_0"))).GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.Equal(0.7f + 0.6f * (breasts - 10) / 100, girl.Find("B_Pelvis/B_Abs/B_Chest/B_Boob_L").GetComponent<CharacterBoneMod>().mScale.x, 4);
	}

	[Fact]
	public void RaceCyclesHumanZombieVampireAndTheEyesFollow()
	{
		OpenEditor();
		// Left from the Hair page wraps to the last page, Legs; right from Legs returns to Hair,
		// and right again reaches Face, whose race line starts as Human.
		Arrow("Hair", false);
		Assert.Equal("Legs", Text(0));
		Arrow("Legs", true);
		Arrow("Hair", true);
		Assert.Equal("Face", Text(0));

		// The race line's label is the current race, so each tap names the race being left. The
		// cycle runs Human, Zombie, Vampire and back: Zombie sets the Z-virus flag and Vampire the
		// vampire flag, each clearing the other, and the enabled eye mesh changes with them.
		Arrow("Human", true);
		Assert.True(GirlAttributes.GetUseZVirus());
		Assert.True(Renderer("Eyes_01").enabled);
		Arrow("Zombie", true);
		Assert.True(GirlAttributes.GetVampireEnabled());
		Assert.False(GirlAttributes.GetUseZVirus());
		Assert.True(Renderer("Eyes_02").enabled);
		Arrow("Vampire", true);
		Assert.False(GirlAttributes.GetVampireEnabled());
		Assert.True(Renderer("Eyes_00").enabled);
		Arrow("Human", false);
		Assert.True(GirlAttributes.GetVampireEnabled());
	}

	[Fact]
	public void AnItemLineWithTooFewFieldsIsSkippedAndTheLinesAfterItWork()
	{
		OpenEditor();
		Config.SetString("custom_char_page_1_item_0", "Skin,Colour");

		Arrow("Hair", true);

		Assert.Equal("Face", Text(0));
		Assert.StartsWith("Eyes: ", Text(1));
		Assert.Equal("Human", Text(2));
		Arrow("Human", true);
		Assert.True(GirlAttributes.GetUseZVirus());
	}

	[Fact]
	public void PhotoAsksForAPhotoAndACancelledPromptReturnsToTheItems()
	{
		OpenEditor();
		List<string> log = new List<string>();
		EngineHost.Log = delegate(LogType type, string text) { log.Add(text); };

		Tap(ScreenView.Find("Photo").Value);
		EngineHost.Frames(30);

		// The picture prompt is cancelled, which is logged once. Facial mapping stays off, and the
		// state machine goes back to state 0 on the Hair page.
		Assert.Single(log, "PicturePickingCancelled()");
		Assert.False(GirlAttributes.GetFacialMapping());
		Assert.Equal(0, GameObject.Find("CharacterEditor").GetComponent<CharacterEditor>().m_StateMachine.GetStateId());
		Assert.Equal("Hair", Text(0));
	}

	// The unlock granted by the IAP stand-in, then girl generation's Customise on the first candidate.
	static void OpenEditor()
	{
		GameRun.Boot();
		GameRun.Unlock();
		EngineHost.LoadScene(Loader.SCENE_CHARACTERGENERATION);
		EngineHost.Frames(5);
		Tap(ScreenView.Find("CharacterInfo_ButtonCustomise").Value);
		// The cap of 100 frames turns a Customise that never reaches the editor into a failed
		// assert.
		for (int i = 0; i < 100 && EngineHost.LoadedScene != Loader.SCENE_CHARACTEREDITOR; i++) EngineHost.Frame();
		EngineHost.Frames(2);
		Assert.Equal("Hair", Text(0));
		Assert.NotEqual("", GirlAttributes.GetString("Name"));
	}

	// The editor's text lines: 0 is the page title, then one per item.
	static string Text(int line)
	{
		// The line number counts down across text controls only, so 0 returns the first text
		// control found and null means there are too few.
		UnityScript.Lang.Array all = UISystem.GetAllControls();
		for (int i = 0; i < all.length; i++)
		{
			UIControl_Text t = all[i] as UIControl_Text;
			if (t != null && line-- == 0) return t.GetText();
		}
		return null;
	}

	// Taps the left or right arrow on the line whose text starts with `label`.
	static void Arrow(string label, bool right)
	{
		UnityScript.Lang.Array all = UISystem.GetAllControls();
		for (int i = 0; i < all.length; i++)
		{
			UIControl_Text t = all[i] as UIControl_Text;
			if (t == null || !t.GetText().StartsWith(label)) continue;
			// There is one left and one right arrow control; its y is set to the matched line's y,
			// so the tap lands on that item's row.
			Rect arrow = UISystem.GetControlByName(right ? "Editor_Item_Button_Right" : "Editor_Item_Button_Left").GetDimensions();
			arrow.y = t.GetDimensions().y;
			Tap(arrow);
			return;
		}
		// Reached only when no text line starts with the label.
		Assert.Fail("no line " + label);
	}

	// The editor's girl.
	static Transform Girl() { return GameObject.Find("CharacterEditor").GetComponent<CharacterEditor>().m_Character.GetTransform(); }

	static Renderer Renderer(string mesh) { return Girl().Find(mesh).GetComponent<SkinnedMeshRenderer>(); }

	static void Tap(Rect r)
	{
		// Taps the centre of the rectangle, then runs one frame so the tap is handled.
		EngineHost.Tap(r.x + r.width / 2, r.y + r.height / 2);
		EngineHost.Frame();
	}
}
