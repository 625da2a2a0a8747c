/*
 * Plays each stage from its scene start through Played and checks the clear result with
 * AssertCleared. Some stages also check close-up state or specific text lines. Stage 0 is played
 * only partway, to check its opening text and close-up.
 */
using UnityEngine;
using Xunit;

/// <summary>Each stage played from the scene's start to its clear panel.</summary>
public class StageTests : Play
{
	[Fact]
	public void S00()
	{
		// Clicking the vase on stage 0 shows its text in the TextUp close-up without showing the
		// upper banner ad.
		Host h = Stage(0, "wait 4", "click Cmn00_Vase");
		Assert.Equal("Cmn00_Vase", Text(h));
		Assert.Equal("TextUp", Gm(h).up_screen.now_up);
		Assert.DoesNotContain("ad show 上段バナー", h.Output);
	}

	[Fact] public void S01() => AssertCleared(Played(1), 1);
	/// <summary>
	/// Stage 2 takes one extra SceneMove press before the clear check.
	/// </summary>
	[Fact] public void S02() => AssertCleared(Played(2, "press SceneMove"), 2);
	[Fact] public void S03() => AssertCleared(Played(3), 3);
	[Fact] public void S04() => AssertCleared(Played(4), 4);
	[Fact] public void S05() => AssertCleared(Played(5), 5);

	[Fact]
	public void S06()
	{
		Host h = Played(6);
		AssertCleared(h, 6);
		Assert.Equal(0, Gm(h).up_screen.state);
	}

	[Fact]
	public void S07()
	{
		Host h = Played(7);
		AssertCleared(h, 7);
		// Both screen texts must have been written to the text label while the stage was played.
		Assert.Contains("label text_label: St07_Screen_06", h.Output);
		Assert.Contains("label text_label: St07_Screen_08", h.Output);
	}

	[Fact] public void S08() => AssertCleared(Played(8), 8);
	[Fact] public void S09() => AssertCleared(Played(9), 9);
	[Fact] public void S10() => AssertCleared(Played(10), 10);

	[Fact]
	public void S11()
	{
		Host h = Played(11);
		AssertCleared(h, 11);
		Assert.Contains("label text_label: St11_Move_03", h.Output);
		Assert.Contains("label text_label: InputNg", h.Output);
	}

	[Fact] public void S12() => AssertCleared(Played(12), 12);

	[Fact]
	public void S13()
	{
		Host h = Played(13);
		AssertCleared(h, 13);
		Assert.Equal(0, Gm(h).up_screen.state);
	}

	[Fact]
	public void S14()
	{
		Host h = Played(14);
		AssertCleared(h, 14);
		// Stage 14 must end with its shelf open.
		Assert.True(((ManagerSt14)h.script).st14_shelf_open.activeSelf);
	}
	[Fact] public void S15() => AssertCleared(Played(15), 15);
	[Fact] public void S16() => AssertCleared(Played(16), 16);
	[Fact] public void S17() => AssertCleared(Played(17), 17);
	[Fact] public void S18() => AssertCleared(Played(18), 18);
	[Fact] public void S19() => AssertCleared(Played(19), 19);
}
