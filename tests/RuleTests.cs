/*
 * Covers edge cases: calculator errors, toggling an item slot, text after a stacked close-up,
 * wrong inputs on stages 12, 14, 18 and 19, and the timing of clear modes. Each case drives a Host
 * and checks the state that the wrong or repeated input leaves behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void CalculatorErrors()
	{
		Host h = new Host("Title").Run("add Calculator");
		Calculator c = Find<Calculator>();
		c.calculator_num = c.calculator_num.Take(4).ToArray();
		// Each sequence leaves the display unable to show a result, for example 9 9 13 9 9 9 15 on
		// four digits. Every one must show the error panel, blank the digits and leave only key 16
		// enabled, and 16 must clear the error.
		foreach (string keys in new[] { "3 12 5 15", "7 14 2 15", "5 14 0 15", "9 9 13 9 9 9 15", "5 14 0 14" })
		{
			PartTests.Keys(h, keys);
			Assert.True(c.calculator_error.activeSelf, keys);
			Assert.Equal("", PartTests.Display(c));
			Assert.Equal(new[] { 16 }, c.calculator_key.Select((k, i) => k.GetComponent<Collider>().enabled ? i : -1).Where(i => i >= 0));
			PartTests.Keys(h, "16");
			Assert.False(c.calculator_error.activeSelf);
		}
	}

	[Fact]
	public void ItemSlotSelectViewDeselect()
	{
		Host h = Stage(1, "wait 4", "press SerifuChange", "press SerifuChange", "press SerifuChange", "press UpscreenBack", "click Item3", "press UpscreenBack", "click Item4", "press UpscreenBack");
		ItemManager item = Gm(h).item;
		GameObject[] focus = Field(item, "use_focus");
		// Pressing slot 0 cycles through three states. The first press selects Item3 for use and
		// moves the focus sprite, the second opens its close-up, and the third clears state and
		// sets pre_state to 0.
		h.Run("press ItemSelect use_item[0] 1");
		Assert.Equal("Item3_use", item.state);
		Assert.Equal(new[] { "tool_item_on", "tool_item_off" }, focus.Take(2).Select(f => f.GetComponent<UISprite>().spriteName));
		h.Run("press ItemSelect use_item[0] 1");
		Assert.Equal("Item3_up", item.state);
		Assert.Equal("Item3", Gm(h).up_screen.now_up);
		h.Run("press ItemSelect use_item[0] 1");
		Assert.Equal("", item.state);
		Assert.Equal(0, item.pre_state);
		// Pressing slot 1 after slot 0 moves the use state and the focus to Item4.
		h.Run("press ItemSelect use_item[0] 1", "press ItemSelect use_item[1] 2");
		Assert.Equal("Item4_use", item.state);
		Assert.Equal(new[] { "tool_item_off", "tool_item_on" }, focus.Take(2).Select(f => f.GetComponent<UISprite>().spriteName));
	}

	[Fact]
	public void TextAfterBackFromStackedCloseUp()
	{
		// The shorter text after the picture's fourth line is read at its own first line.
		Host h = Played(19, "click Up_Picture", "closeup Up_Picture Up_Grid").Run("click Up_Grid", "click Up_Picture", "click St19_Picture",
			"press SerifuChange", "press SerifuChange", "press SerifuChange", "press UpscreenBack")
			.Run("1 2 7 8 7 2 7 8 13 14 19 18 23".Split(' ').Select(n => "click St19_Pos_" + n).Append("wait 1.2").ToArray());
		// Checks that the Clear text follows once the thirteen grid positions are clicked.
		Assert.Equal("Clear", Text(h));

		// A close-up with no text hands on no event: the intro's phone rings once.
		h = Stage(10, "closeup Up_Cake Up_Dial", "wait 4", "press SerifuChange", "click Up_Cake", "click Up_Dial", "press UpscreenBack");
		// Only one phone sound is logged, from the intro.
		Assert.Single(h.Output, "sound phone");
	}

	[Fact]
	public void Stage12And14WrongOrders()
	{
		// The wrong order of pocket game inputs shows game over after 1.1 seconds. Three seconds
		// later it returns to the title panel.
		Host h = Played(12, "press St12_PocketGameAction 1");
		ManagerSt12 st12 = (ManagerSt12)h.script;
		h.Run("press St12_PocketGameAction 0", "wait 1.1");
		Assert.True(st12.st12_game_gameover.activeSelf);
		h.Run("wait 3");
		Assert.False(st12.st12_game_gameover.activeSelf);
		Assert.True(st12.st12_game_title.activeSelf);

		h = Played(14, "click Up_Spots");
		// Entering the three items in the wrong order shows InputNg. It keeps the shoes hidden,
		// keeps every input showing, and puts the three items back into slots 0 to 2.
		h.Run("click Up_Spots", "press ItemSelect use_item[1] 2", "click St14_Input_01", "press ItemSelect use_item[0] 1", "click St14_Input_02",
			"press ItemSelect use_item[2] 3", "click St14_Input_03", "wait 1.2");
		ManagerSt14 st14 = (ManagerSt14)h.script;
		Assert.Equal("InputNg", Text(h));
		Assert.DoesNotContain(st14.st14_shoes, s => s.activeSelf);
		Assert.All(st14.st14_input, i => Assert.True(i.activeSelf));
		Assert.Equal(new[] { "st14_item_boots", "st14_item_sandal", "st14_item_sneakers" }, Field(Gm(h).item, "use_item").Take(3).Select(s => s.GetComponent<UISprite>().spriteName));
	}

	[Fact]
	public void Stage18OvenUnderAndOver20()
	{
		Host h = Played(18, "press St18_CountUp");
		// Four count-ups give error 01 and two give error 02, and after error 02 Item2 is still
		// selected. A single count-up does not clear the stage.
		h.Run("press St18_CountUp", "press St18_CountUp", "press St18_CountUp", "press PreSt18_Oven_On", "wait 1.2");
		Assert.Equal("St18_Oven_Error_01", Text(h));
		h.Run("click Up_Oven", "press St18_CountUp", "press St18_CountUp", "press PreSt18_Oven_On", "wait 2.2");
		Assert.Equal("St18_Oven_Error_02", Text(h));
		Assert.Equal("Item2_use", Gm(h).item.state);
		h.Run("click Up_Oven", "press St18_CountUp", "press PreSt18_Oven_On", "wait 2.2");
		Assert.NotEqual("Clear", Text(h));
	}

	[Fact]
	public void Stage19BlockedMove()
	{
		Host h = Played(19, "click Up_Grid");
		ManagerSt19 st19 = (ManagerSt19)h.script;
		// Pos_1 and Pos_2 leave mark 02 at x 0 while mark 01 reaches position 2. Pos_7 then moves
		// mark 02 to y -0.92.
		h.Run("click Up_Grid", "click St19_Pos_1");
		Assert.Equal(0f, st19.st19_mark_02.transform.localPosition.x, 3);
		h.Run("click St19_Pos_2");
		Assert.Equal(0f, st19.st19_mark_02.transform.localPosition.x, 3);
		Assert.Equal(st19.st19_mark_01_pos[2], st19.st19_mark_01.transform.localPosition);
		h.Run("click St19_Pos_7");
		Assert.Equal(-0.92f, st19.st19_mark_02.transform.localPosition.y, 3);
	}

	[Fact]
	public void ClearModes0And1()
	{
		// In clear mode 1 the joint is up 0.85 seconds after the second ShowJoint. In mode 0 it
		// appears only within the next 1.6 seconds.
		PlayerPrefs.SetInt("clear_mode", 1);
		Host h = Played(1, "press ShowJoint").Run("press ShowJoint", "wait 0.85");
		Assert.True(Gm(h).ui.joint.obj.activeSelf);

		PlayerPrefs.SetInt("clear_mode", 0);
		h = Played(1, "press ShowJoint").Run("press ShowJoint", "wait 0.85");
		Assert.False(Gm(h).ui.joint.obj.activeSelf);
		h.Run("wait 1.6");
		Assert.True(Gm(h).ui.joint.obj.activeSelf);
	}
}
