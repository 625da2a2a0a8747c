/*
 * Runs the non-stage scenes from their start: title, opening, stage select, result and ending. The
 * tests check timed transitions through "wait" and the "load scene" lines in Output. Each test
 * casts the Host's script to that scene's manager to read its objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title, opening, stage select, result and ending scenes.</summary>
public class SceneTests : Play
{
	/// <summary>
	/// Casts through object so the cast compiles for any T.
	/// </summary>
	static T Script<T>(Host h) => (T)(object)h.script;

	[Fact]
	public void T1()
	{
		Host h = new Host("Title").Run("set actpackage.display true", "set title_bubble.active false", "wait 1", "press OpenTrophy", "press CloseTrophy", "press ActClose");
		TitleManager t = Script<TitleManager>(h);
		// The act package shows first and the title music starts. Opening and closing trophies
		// hides and then shows the escape banner, and closing the act package shows it again.
		Assert.Equal(new[] { "act package shown", "music title", "ad hide escape banner", "ad show escape banner", "act package closed", "ad show escape banner" },
			h.Output.Where(l => l.StartsWith("act") || l.StartsWith("music") || l.Contains("escape")));
		Assert.False(t.actpackage.gameObject.activeSelf);
		h.Run("press GoStart");
		Assert.True(t.title_bubble.activeSelf);
		h.Run("wait 3.6");
		Assert.Contains("load scene Opening", h.Output);

		// Without actpackage.display set, the package never shows, and GoSelect loads StageSelect
		// within 2.6 seconds.
		h = new Host("Title").Run("wait 1", "press GoSelect", "wait 2.6");
		Assert.Contains("load scene StageSelect", h.Output);
		Assert.DoesNotContain("act package shown", h.Output);
	}

	[Fact]
	public void O1()
	{
		Host h = new Host("Opening").Run("wait 4");
		Opening o = Script<Opening>(h);
		UILabel label = o.opening_label_01.GetComponent<UILabel>();
		Assert.Equal("ending_text[0]", label.text);
		// Nine presses step the label from ending_text[0] to ending_text[9]. One more press and 3
		// seconds load Stage01.
		for (int i = 1; i < 10; i++) h.Run("press Event_Opening");
		Assert.Equal("ending_text[9]", label.text);
		h.Run("press Event_Opening", "wait 3");
		Assert.Contains("load scene Stage01", h.Output);
	}

	[Fact]
	public void L1()
	{
		// Saved StageNo2 and StageNo5 give boxes on 1, 3 and 6 and clear marks on 2 and 5. After
		// that, PreSelect Select_4 loads nothing while Select_3 loads Stage03.
		PlayerPrefs.SetInt("StageNo2", 1);
		PlayerPrefs.SetInt("StageNo5", 1);
		Host h = new Host("StageSelect").Run("set stage_box.active false", "set stage_clear.active false", "wait 2.1");
		Assert.Contains("[StageSelect] boxes: 1 3 6 | clear marks: 2 5", h.Output);
		Assert.Contains("ad show stage select", h.Output);
		h.Run("press MouseOver", "press PreSelect Select_4", "wait 2");
		Assert.DoesNotContain("load scene Stage04", h.Output);
		h.Run("press PreSelect Select_3", "wait 1.6");
		Assert.Contains("load scene Stage03", h.Output);

		h = new Host("StageSelect").Run("press PreHome", "wait 1.6");
		Assert.Contains("load scene Title", h.Output);
	}

	[Fact]
	public void R1()
	{
		// The plane's tween target is 100. The plane is still at y 0 at 1.9 seconds and at 100 by
		// 3.1 seconds, and the stamp reaches scale 2 by 7.9 seconds.
		Host h = new Host("Result").Run("set review_obj.active false", "set result_btn_obj.active false", "set obj_plane.to 0 100 0", "set obj_stamp.to 2 2 2", "wait 1.9");
		ResultManager r = Script<ResultManager>(h);
		Assert.Equal(0, r.obj_plane.transform.localPosition.y);
		h.Run("wait 1.2");
		Assert.Equal(100, r.obj_plane.transform.localPosition.y);
		Assert.Equal(1, r.obj_stamp.transform.localScale.x);
		h.Run("wait 4.8");
		Assert.Equal(2, r.obj_stamp.transform.localScale.x);
		// The review panel appears between 7.9 and 8.1 seconds. ReviewClose swaps it for the
		// result buttons.
		Assert.False(r.review_obj.activeSelf);
		h.Run("wait 0.2");
		Assert.True(r.review_obj.activeSelf);
		h.Run("press ReviewClose");
		Assert.True(r.result_btn_obj.activeSelf && !r.review_obj.activeSelf);
		h.Run("press GoSelect", "wait 1.6");
		Assert.Contains("load scene StageSelect", h.Output);
		h = new Host("Result").Run("press GoHome", "wait 1.6");
		Assert.Contains("load scene Title", h.Output);
	}

	[Fact]
	public void E1()
	{
		// At 11.6 seconds the fade no longer takes input and the first ending line shows.
		Host h = new Host("Ending").Run("set ending_serifu_frame.active false", "set result_menu_obj.active false", "wait 11.6");
		Ending e = Script<Ending>(h);
		Assert.False(e.fade.GetComponent<Collider2D>().enabled);
		Assert.Equal("ending_serifu[0]", e.ending_serifu_label.text);
		for (int i = 1; i <= 6; i++) h.Run("press SerifuNext");
		Assert.Equal("ending_serifu[6]", e.ending_serifu_label.text);
		// The seventh press hides the frame and moves ending_serifu[7] to the start label. The
		// result menu is up 12 seconds later.
		h.Run("press SerifuNext");
		Assert.False(e.ending_serifu_frame.activeSelf);
		Assert.Equal("ending_serifu[7]", e.start_serifu_label.text);
		h.Run("wait 12");
		Assert.True(e.result_menu_obj.activeSelf);
		h.Run("press GoStart", "wait 2.6");
		Assert.Contains("load scene Title", h.Output);
	}
}
