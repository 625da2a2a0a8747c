/*
 * Adds single components to a bare Title scene with With, or to stage scenes, and checks each one
 * in isolation: calculator input, point spending, trophies, the hint view, toolbar offsets,
 * fading, the game-over frame and render queues. Display and Keys are internal so RuleTests can
 * reuse them for its calculator error cases. Several tests seed PlayerPrefs before building a
 * Host, because the components read those values when they start.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The components that a scene adds: calculator, points, trophies, hint text, toolbars,
/// fade and the small parts.</summary>
public class PartTests : Play
{
	/// <summary>A Title scene with the component added, before its first frame.</summary>
	static (Host, T) With<T>() where T : Component => (new Host("Title").Run("add " + typeof(T).FullName), Find<T>());

	/// <summary>The number on the calculator's digits, highest first.</summary>
	internal static string Display(Calculator c) => string.Concat(c.calculator_num.Reverse().Select(d => d.GetComponent<SpriteRenderer>())
		.Where(r => r.enabled).Select(r => r.sprite.name.Substring("sprites[".Length, 1)));

	/// <summary>
	/// Presses Calculator.CalculatorInput once for each space-separated key code, in order. It
	/// returns the same Host so calls can be chained.
	/// </summary>
	internal static Host Keys(Host h, string keys)
	{
		foreach (string k in keys.Split(' ')) h.Run("press Calculator.CalculatorInput " + k);
		return h;
	}

	[Fact]
	public void K1()
	{
		var (h, c) = With<Calculator>();
		// Cuts the display to four digits. Typing 1 2 3 4 5 then shows only 1234, because the
		// fifth digit is dropped.
		c.calculator_num = c.calculator_num.Take(4).ToArray();
		Keys(h, "1 2 3 4 5");
		Assert.Equal("1234", Display(c));
		// Traced results: 16 2 11 3 13 shows 5, and 4 15 after it shows 20. Key 1's collider is
		// then off until 16 blanks the display.
		Keys(h, "16 2 11 3 13");
		Assert.Equal("5", Display(c));
		Keys(h, "4 15");
		Assert.Equal("20", Display(c));
		Assert.False(c.calculator_key[1].GetComponent<Collider>().enabled);
		Keys(h, "16 9 12 6 15 14 3 15");
		Assert.Equal("1", Display(c));
		Keys(h, "16");
		Assert.Equal("", Display(c));
		Assert.True(c.calculator_key[1].GetComponent<Collider>().enabled);
		Keys(h, "2 13 3 15 13 4 15");
		Assert.Equal("24", Display(c));
		// A second operator with no number between replaces the first.
		Keys(h, "16 6 13 11 2 15");
		Assert.Equal("8", Display(c));
	}

	[Fact]
	public void P1()
	{
		// Starts with 5 points. Two Hint02 presses leave 4, two Answer presses leave 2, and the
		// video events plus Change -3 end at 19.
		PlayerPrefs.SetInt("Point", 5);
		Host h = new Host("Stage03").Run("add PointManager", "wait 0.1", "press PointManager.Hint02_Point", "press PointManager.Hint02_Point");
		Assert.Equal(4, PlayerPrefs.GetInt("Point"));
		h.Run("press PointManager.Answer_Point", "press PointManager.Answer_Point");
		Assert.Equal(2, PlayerPrefs.GetInt("Point"));
		h.Run("video finished", "video skipped", "press PointManager.Change -3");
		Assert.Equal(19, PlayerPrefs.GetInt("Point"));
	}

	[Fact]
	public void Y1()
	{
		var (h, t) = With<UI_Trophy>();
		// TrophyGet 2 fills trophy 2's title and saves "get" under Trophy_2.
		h.Run("press UI_Trophy.TrophyGet 2");
		Assert.Equal("title", t.trophy[2].transform.Find("Trophy_Title").GetComponent<UILabel>().text);
		Assert.Equal("get", PlayerPrefs.GetString("Trophy_2"));
		(h, t) = With<UI_Trophy>();
		h.Run("wait 0.1");
		Assert.Equal("title", t.trophy[2].transform.Find("Trophy_Title").GetComponent<UILabel>().text);
		Assert.Equal("", t.trophy[1].transform.Find("Trophy_Title").GetComponent<UILabel>().text);
	}

	[Fact]
	public void H1()
	{
		// Registers two stage 3 hints: a, which is twelve lines joined with escaped newlines, and
		// b, which is short. The view is then initialised for both.
		Host h = new Host("Stage03").Run("hint 3 a " + string.Join("\\n", Enumerable.Repeat("a long hint line", 12)), "hint 3 b short", "add UI.UIHintView", "wait 0.1", "press UI.UIHintView.Init a b");
		UI.UIHintView v = Find<UI.UIHintView>();
		FieldInfo F(string name) => typeof(UI.UIHintView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
		// hinttextdl is private, so the test reads it through reflection to poll the download.
		EscapeSystem.HintTextDL dl = (EscapeSystem.HintTextDL)F("hinttextdl").GetValue(v);
		Assert.False(v.IsActive);
		// Polls up to 200 times, about 10 seconds of frames, until hint b arrives.
		for (int i = 0; i < 200 && dl.GetData("b") == ""; i++) { h.Run("wait 0.05"); Thread.Sleep(10); }
		h.Run("press UI.UIHintView.TextUpdate a");
		Assert.Equal(Host.Server.hints["3/a"], v.Text);
		// Long text turns centering off and pins the scroll content to the top. Short text pins it
		// to the center.
		Assert.False(((UICenterOnChild)F("center").GetValue(v)).enabled);
		Assert.Equal(UIWidget.Pivot.Top, ((UIScrollView)F("scrollview").GetValue(v)).contentPivot);
		h.Run("press UI.UIHintView.TextUpdate b");
		Assert.Equal("short", v.Text);
		Assert.Equal(UIWidget.Pivot.Center, ((UIScrollView)F("scrollview").GetValue(v)).contentPivot);

		// Init on StageSelect, which is not a stage scene, must still raise no exception.
		h = new Host("StageSelect").Run("add UI.UIHintView", "press UI.UIHintView.Init a");
		Assert.DoesNotContain(h.Output, l => l.StartsWith("exception"));

		(h, v) = With<UI.UIHintView>();
		// With dlflag OFF, the view becomes active and shows its editor button.
		h.Run("set UI.UIHintView:dlflag OFF", "press UI.UIHintView.Init a", "press UI.UIHintView.TextUpdate a");
		Assert.True(v.IsActive);
		Assert.True(((UIButton)F("editor_button").GetValue(v)).gameObject.activeSelf);
	}

	[Fact]
	public void B1()
	{
		PlayerPrefs.SetInt("toolpos", 10);
		PlayerPrefs.SetInt("cursorpos", 20);
		var (h, _) = With<UiToolBarManager>();
		// Gives the footer banner a height of 0.8. Each anchor's pixel offset is its saved
		// position plus that height, so 10 becomes 10.8 and 20 becomes 20.8.
		GameObject.Find("FooterBannerBase").GetComponent<Renderer>().bounds = new Bounds { min = new Vector3(0, -4f), max = new Vector3(0, -3.2f) };
		h.Run("wait 0.1");
		Assert.Equal(10.8f, GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>().pixelOffset.y, 3);
		Assert.Equal(20.8f, GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>().pixelOffset.y, 3);
		Assert.Equal(1136, GameObject.Find("TopToolbar").transform.position.y);

		// A tool_top of 50 puts the top bar's anchors at -50 and -178, keeping a 128 gap. The
		// bottom bar's anchors stay at 400 and 100.
		PlayerPrefs.SetInt("tool_top", 50);
		h = Stage(1, "wait 0.1");
		UI_Toolbar tool = Gm(h).ui.tool;
		Assert.Equal(new[] { -50, -178, 400, 100 }, new[] { tool.top.obj.GetComponent<UI2DSprite>().topAnchor.absolute, tool.top.obj.GetComponent<UI2DSprite>().bottomAnchor.absolute,
			tool.bottom.obj.GetComponent<UI2DSprite>().topAnchor.absolute, tool.bottom.obj.GetComponent<UI2DSprite>().bottomAnchor.absolute });
	}

	[Fact]
	public void F1()
	{
		var (h, f) = With<UI_Fade>();
		h.Run("wait 0.1");
		UIWidget w = f.GetComponent<UIWidget>();
		// A one-second fade-in has alpha near 0.5 halfway through and ends fully transparent
		// black.
		f.StartCoroutine(f.UIFadeIn(1));
		h.Run("wait 0.5");
		Assert.Equal(0.5f, w.color.a, 1);
		h.Run("wait 0.6");
		Assert.Equal(new Color(0, 0, 0, 0), w.color);
		// FadeColor keeps its RGB through a fade-out, which ends at alpha 1. FadeColorReset
		// returns to black.
		f.FadeColor(new Color(1, 1, 1, 0.5f));
		f.StartCoroutine(f.UIFadeOut(1));
		h.Run("wait 1.1");
		Assert.Equal(new Color(1, 1, 1, 1), w.color);
		f.FadeColorReset();
		f.StartCoroutine(f.UIFadeOut(1));
		// UIFadeOff leaves the color alone but turns off the fade's collider.
		h.Run("wait 1.1", "press UI_Fade.UIFadeOff");
		Assert.Equal(new Color(0, 0, 0, 1), w.color);
		Assert.False(f.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void X1()
	{
		var (h, g) = With<UI_Gameover>();
		g.btn_frame.SetActive(false);
		// TweenEnd reactivates the button frame that was hidden above.
		h.Run("press UI_Gameover.TweenEnd");
		Assert.True(g.btn_frame.activeSelf);

		RenderFrontThanNGUI r;
		(h, r) = With<RenderFrontThanNGUI>();
		// Gives the component two children. After one frame, its own renderer and both child
		// renderers use render queue 4000.
		h.Run("child RenderFrontThanNGUI child0 child1", "wait 0.1");
		Assert.Equal(new[] { 4000, 4000, 4000 }, new[] { r.GetComponent<Renderer>(), r.transform.GetChild(0).GetComponent<Renderer>(), r.transform.GetChild(1).GetComponent<Renderer>() }.Select(x => x.material.renderQueue));
	}
}
