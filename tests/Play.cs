using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Scenes built and played as the example host does it.</summary>
public abstract class Play
{
	protected Play() { PlayerPrefs.DeleteAll(); }

	/// <summary>A stage scene with its panels hidden, then the lines.</summary>
	protected static Host Stage(int n, params string[] lines) => Scene(n)
		.Run("set managers.ui.joint.obj.active false", "set managers.ui.clear.obj.active false", "set managers.ui.menu.obj.active false")
		.Run(lines);

	/// <summary>A stage scene whose clear button is not clickable until the clear fade sets it.</summary>
	static Host Scene(int n)
	{
		Host h = new Host("Stage" + n.ToString("00"));
		Gm(h).managers.ui.clear.btn_clear.GetComponent<Collider2D>().enabled = false;
		return h;
	}

	/// <summary>A stage played from its input in play/, up to the line that starts with `until`.</summary>
	protected static Host Played(int n, string until = null, params string[] setup)
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "play", n == 2 ? "stage02.txt" : $"Stage{n:00}.txt"));
		if (until != null) lines = lines.TakeWhile(l => !l.StartsWith(until)).ToArray();
		return Scene(n).Run(setup).Run(lines);
	}

	/// <summary>The clear panel shown, the clear saved and received by the server.</summary>
	protected static void AssertCleared(Host h, int n)
	{
		GameManager gm = Gm(h);
		Assert.True(gm.ui.clear.btn_clear.GetComponent<Collider2D>().enabled);
		Assert.True(gm.ui.joint.obj.activeSelf);
		Assert.Equal("Stage Clear " + n.ToString("00"), gm.ui.joint.st_num.text);
		Assert.Equal(1, PlayerPrefs.GetInt("StageNo" + n));
		for (int i = 0; i < 200 && !Host.Server.clears.Contains(n); i++) Thread.Sleep(25);
		Assert.Contains(n, Host.Server.clears);
		Assert.DoesNotContain(h.Output, l => l.StartsWith("exception"));
	}

	protected static GameManager Gm(Host h) => (GameManager)h.script;

	/// <summary>The dialogue line shown, or null.</summary>
	protected static string Text(Host h)
	{
		UILabel label = Gm(h).serifu.text_label.GetComponent<UILabel>();
		return Gm(h).serifu.text_frame.activeSelf && label.enabled ? label.text : null;
	}

	protected static T Find<T>() where T : Component => Engine.Behaviours().OfType<T>().First();

	/// <summary>A private array of game objects, such as ItemManager's item slots.</summary>
	protected static GameObject[] Field(object o, string name) => (GameObject[])o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);

	protected static bool Shown(string name) => GameObject.Find(name) != null;
}
