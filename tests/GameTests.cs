/*
 * Drives stages through Host command scripts ("wait", "press", "click", "closeup", "set") and then
 * checks GameManager's screen, up_screen, serifu, item, commons and ui state, or the lines the
 * Host writes to Output. Stage and Played start a new Host for each case, so each test builds its
 * own state. The one exception is G9, which writes the static stage_num through reflection before
 * its last run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What every stage does through GameManager and its managers.</summary>
public class GameTests : Play
{
	/// <summary>
	/// Gets stage 1 past its opening text. It waits 4 seconds, advances the text three times, then
	/// presses UpscreenBack and BackBtnAction so that later clicks land on the main screen.
	/// </summary>
	static readonly string[] Intro1 = { "wait 4", "press SerifuChange", "press SerifuChange", "press SerifuChange", "press UpscreenBack", "press BackBtnAction" };

	[Fact]
	public void G1()
	{
		// The click on Door_Corridor raises the blocker. After 1.1 more seconds the screen index
		// is 4 and the blocker is down, so input is only locked during the move.
		Host h = Stage(7, "wait 4", "press UpscreenBack", "press BackBtnAction", "click Door_Corridor");
		Assert.True(Gm(h).screen.blocker.activeSelf);
		h.Run("wait 1.1");
		Assert.Equal(4, Gm(h).screen.now_staget);
		Assert.False(Gm(h).screen.blocker.activeSelf);
		// Door_Corner followed by a move to the right reaches screen 6. That screen shows only the
		// "in" button, its label reads "screen_name[6]", and it shows the St07_Screen_06 text.
		h.Run("click Door_Corner", "press ScreenMove right");
		UI_Toolbar.Toolbar_Bottom b = Gm(h).ui.tool.bottom;
		Assert.Equal(6, Gm(h).screen.now_staget);
		Assert.Equal("screen_name[6]", Gm(h).ui.tool.top.location.GetComponent<UILabel>().text);
		Assert.True(b.btn_in.activeSelf);
		Assert.False(b.btn_left.activeSelf || b.btn_right.activeSelf);
		Assert.Equal("St07_Screen_06", Text(h));
		// Going back and moving to the center lands on screen 5. Screen 5 shows left and right but
		// hides the "in" button.
		h.Run("press UpscreenBack", "press ScreenMove center");
		Assert.Equal(5, Gm(h).screen.now_staget);
		Assert.True(b.btn_left.activeSelf && b.btn_right.activeSelf && !b.btn_in.activeSelf);
	}

	[Fact]
	public void G2()
	{
		// Five close-ups are clicked, but multi_up keeps only A to D and up_screen sits at D's x
		// position. This pins a stack of at most four.
		Host h = Stage(1, "closeup A B C D E").Run(Intro1).Run("click A", "click B", "click C", "click D", "click E");
		UpscreenManager up = Gm(h).up_screen;
		Assert.Equal(new[] { "A", "B", "C", "D" }, up.multi_up);
		Assert.Equal(Gm(h).up_screen.transform.position.x, GameObject.Find("D").transform.position.x);
		// Each UpscreenBack pops one level. State 3 shows C, and after three more presses state 0
		// closes the text frame and brings back the move button.
		h.Run("press UpscreenBack");
		Assert.Equal(3, up.state);
		Assert.Equal("C", up.now_up);
		h.Run("press UpscreenBack", "press UpscreenBack", "press UpscreenBack");
		Assert.Equal(0, up.state);
		Assert.False(Gm(h).serifu.text_frame.activeSelf);
		Assert.True(Gm(h).ui.tool.bottom.btn_move.activeSelf);

		// Back from a text shown with no close-up open closes it.
		h = Stage(2, "wait 4", "press UpscreenBack", "press BackBtnAction", "click St02_Calender", "press UpscreenBack");
		Assert.False(Gm(h).serifu.text_frame.activeSelf || Gm(h).ui.tool.bottom.btn_close.activeSelf);
		// Checks that the back press wrote no line starting with "exception".
		Assert.DoesNotContain(h.Output, l => l.StartsWith("exception"));
	}

	[Fact]
	public void G3()
	{
		// After 4 seconds stage 1 shows "Intro" with the tap button but no close button.
		Host h = Stage(1, "wait 4");
		UI_Toolbar.Toolbar_Bottom b = Gm(h).ui.tool.bottom;
		Assert.Equal("Intro", Text(h));
		Assert.True(b.btn_tap.activeSelf && !b.btn_close.activeSelf);
		// The second line, "Intro 2", also opens the Cmn00_Shelf close-up.
		h.Run("press SerifuChange");
		Assert.Equal("Intro 2", Text(h));
		Assert.Equal("Cmn00_Shelf", Gm(h).up_screen.now_up);
		// After the last intro line, the close button replaces the tap button.
		h.Run("press SerifuChange", "press SerifuChange");
		Assert.True(b.btn_close.activeSelf && !b.btn_tap.activeSelf);
		// A stage with only the woman's renderer.
		Gm(h).commons.chara_nurse = null;
		// With chara_nurse null, clicking the vase still centres the text, shows the gimmick
		// button and raises no exception.
		h.Run("press UpscreenBack", "press BackBtnAction", "click Cmn00_Vase");
		Assert.Equal(UIWidget.Pivot.Center, Gm(h).serifu.text_label.GetComponent<UILabel>().pivot);
		Assert.True(Gm(h).ui.tool.bottom.btn_gimmic.activeSelf);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("exception"));

		// On cleared stage 17 the show and hide colors are overwritten. The nurse's green channel
		// takes the show value 1, the woman's takes the hide value 0.5, and the label pivot is
		// TopLeft.
		h = Played(17, "click St17_Car", "set commons.chara_show 1 1 1 1", "set commons.chara_hide 0.5 0.5 0.5 1");
		Assert.Equal(1f, Gm(h).commons.chara_nurse.color.g);
		Assert.Equal(0.5f, Gm(h).commons.chara_woman.color.g);
		Assert.Equal(UIWidget.Pivot.TopLeft, Gm(h).serifu.text_label.GetComponent<UILabel>().pivot);
	}

	/// <summary>
	/// Returns the sprite name in use_item slot i only while its UISprite is enabled. The result is
	/// null when the sprite is disabled, and the pattern match also gives null when the slot has no
	/// UISprite.
	/// </summary>
	static string Slot(Host h, int i) => Field(Gm(h).item, "use_item")[i].GetComponent<UISprite>() is UISprite s && s.enabled ? s.spriteName : null;

	[Fact]
	public void G4()
	{
		// Picking Item7 puts it in slot 0, sets state "Item7_up" and hides the scene object.
		Host h = Stage(1).Run(Intro1).Run("click Item7");
		Assert.Equal("Item7", Slot(h, 0));
		Assert.Equal("Item7_up", Gm(h).item.state);
		Assert.False(Shown("Item7"));
		// ItemUseLock true turns off the collider of slot 3.
		h.Run("press ItemManager.ItemUseLock true");
		Assert.False(Field(Gm(h).item, "use_item")[3].GetComponent<Collider2D>().enabled);
		// Stages 3 and 5 open with an item already in slot 0. Stage 5 also starts in the
		// "Item1_use" state.
		Assert.Equal("st02_item_calender", Slot(Stage(3, "wait 0.1"), 0));
		h = Stage(5, "wait 0.1");
		Assert.Equal("st04_item_book", Slot(h, 0));
		Assert.Equal("Item1_use", Gm(h).item.state);
	}

	[Fact]
	public void G5()
	{
		// All drawer and oven open objects start inactive, so each assertion sees only what the
		// clicks changed.
		Host h = Stage(1, "set commons.cmn01_drawer_open.active false", "set commons.cmn03_oven_open.active false").Run(Intro1);
		GameManager.Commons c = Gm(h).commons;
		// Clicking drawer 00 and then drawer 01 leaves only drawer 1 open among the first three.
		h.Run("click Up01_Drawer00", "click Up01_Drawer01");
		Assert.Equal(new[] { false, true, false }, c.cmn01_drawer_open.Take(3).Select(o => o.activeSelf));
		// Clicking the open drawer closes every drawer.
		h.Run("click Up01_DrawerOpen01");
		Assert.DoesNotContain(c.cmn01_drawer_open, o => o.activeSelf);
		h.Run("click Up03_Oven03");
		Assert.True(c.cmn03_oven_open[3].activeSelf);
		// Output holds exactly two slide sounds before the oven's refrigerators sound, in that
		// order.
		Assert.Equal(new[] { "sound slide", "sound slide", "sound refrigerators" }, h.Output.Where(l => l == "sound slide" || l == "sound refrigerators"));
		// BackBtnAction shuts the oven that the click opened.
		h.Run("press BackBtnAction");
		Assert.False(c.cmn03_oven_open[3].activeSelf);
	}

	[Fact]
	public void G6()
	{
		// Opening the menu shows it with the blocker up and "Stage 02" as its label. It also hides
		// the one banner ad and shows the rectangle ad.
		Host h = Stage(2, "wait 4", "press ShowMenu");
		Assert.True(Gm(h).ui.menu.obj.activeSelf && Gm(h).screen.blocker.activeSelf);
		Assert.Equal("Stage 02", Gm(h).ui.menu.st_num.text);
		Assert.Contains("ad hide 下段バナー", h.Output);
		Assert.Contains("ad show レクタングル", h.Output);
		// After both hides, the blocker is down and the last banner line is a show. The MoreApp
		// button stays inactive.
		h.Run("press HideMenu", "press HideMoreApp");
		Assert.False(Gm(h).ui.menu.obj.activeSelf || Gm(h).screen.blocker.activeSelf);
		Assert.Equal("ad show 下段バナー", h.Output.Last(l => l.Contains("下段")));
		Assert.False(Gm(h).ui.joint.obj.transform.Find("Btn_Frame/Btn_MoreApp").gameObject.activeSelf);
	}

	[Fact]
	public void G7()
	{
		// The hint raises the blocker and opens a web view. Its URL is built from
		// ServerExamination.BaseURL with os=android, stage=3 and adenable=adon.
		Host h = Stage(3, "wait 4", "press HintShow");
		Assert.True(Gm(h).screen.blocker.activeSelf);
		Assert.Contains($"web view {ServerExamination.BaseURL}/hint.php?os=android&stage=3&adenable=adon", h.Output);
		h.Run("press HintHide");
		Assert.False(Gm(h).screen.blocker.activeSelf);
		Assert.Equal("web view closed", h.Output.Last(l => l.StartsWith("web view")));
	}

	[Fact]
	public void G8()
	{
		// Stage 1's clear panel is up 2.5 seconds after play ends. By 3.8 seconds its button is
		// disabled, and after ShowJoint and 3 more seconds the button is enabled and the panel is
		// gone.
		Host h = Played(1, "wait 2.5");
		Collider2D button = Gm(h).ui.clear.btn_clear.GetComponent<Collider2D>();
		Assert.True(Gm(h).ui.clear.obj.activeSelf);
		h.Run("wait 1.3");
		Assert.False(button.enabled);
		h.Run("wait 0.8", "press ShowJoint", "wait 3");
		Assert.True(button.enabled);
		Assert.False(Gm(h).ui.clear.obj.activeSelf);
		AssertCleared(h, 1);
	}

	[Fact]
	public void G9()
	{
		foreach (var (where, scene) in new[] { ("retry", "Stage07"), ("select", "StageSelect"), ("next", "Stage08"), ("title", "Title"), ("result", "Result"),
			("true", "TrueEnding"), ("bad", "BadEnding"), ("opening", "Opening"), ("st01", "Stage01") })
		{
			// Each SceneMove target stops the music by 2.4 seconds but loads its scene only in the
			// next 0.2 seconds. "retry" reloads Stage07 and "next" loads Stage08.
			Host h = Stage(7, "press SceneMove " + where, "wait 2.4");
			Assert.Contains("music stop", h.Output);
			Assert.DoesNotContain("load scene " + scene, h.Output);
			h.Run("wait 0.2");
			Assert.Contains("load scene " + scene, h.Output);
		}
		Host end = Stage(7, "wait 0.1");
		// stage_num is a static property written through reflection. With it at 20, "next" loads
		// Ending instead of a stage.
		typeof(GameManager).GetProperty("stage_num").SetValue(null, 20);
		end.Run("press SceneMove next", "wait 3");
		Assert.Contains("load scene Ending", end.Output);
	}

	[Fact]
	public void G10()
	{
		Host h = Stage(1, "wait 4", "pause");
		Assert.Contains("audio paused", h.Output);
		h.Run("resume");
		// After resume, the lines after "audio paused" and the one line that follows it are the
		// full-screen ad and then "audio resumed", in that order.
		Assert.Equal(new[] { "ad show full screen", "audio resumed" }, h.Output.SkipWhile(l => l != "audio paused").Skip(2).Take(2));
	}
}
