/*
 * Fills every SerifuSetting created so far with dialogue from the embedded Serifu.xml, then
 * empties the waiting list so each setting is filled once. The coroutine finishes in a single
 * step.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// セリフのデータ(Serifu.xml)を読み込むクラス
/// </summary>
public static class LoadXmlUtility
{
	/// <summary>
	/// 読み込み待ちの設定にデータを入れる。"cmn"と"item"はその名前の、それ以外は今のステージのセット
	/// </summary>
	public static IEnumerator ILoad()
	{
		XElement root;
		using (var stream = typeof(LoadXmlUtility).Assembly.GetManifestResourceStream("Serifu.xml"))
		{
			root = XElement.Load(stream);
		}

		foreach (SerifuSetting setting in SerifuSetting.unloaded)
		{
			// With stage_num 7 the set is "st07"; a set name that matches nothing leaves data an
			// empty array.
			string set = setting.name == "cmn" || setting.name == "item" ? setting.name : "st" + GameManager.stage_num.ToString("00");
			// A missing c attribute gives None and a missing pos gives Left; a value that is not
			// in the enum makes Enum.Parse throw.
			setting.data = root.Elements("set").Where(s => (string)s.Attribute("name") == set).Elements("e").Select(e => new SerifuSetting.Data
			{
				name = (string)e.Attribute("n"),
				param = e.Elements("p").Select(p => new SerifuSetting.Param
				{
					chara = (SerifuSetting.Character)Enum.Parse(typeof(SerifuSetting.Character), (string)p.Attribute("c") ?? "None"),
					pos = (SerifuSetting.Position)Enum.Parse(typeof(SerifuSetting.Position), (string)p.Attribute("pos") ?? "Left"),
					text = (string)p.Attribute("t") ?? string.Empty,
					eve = (string)p.Attribute("eve") ?? string.Empty,
				}).ToArray(),
			}).ToArray();
		}
		SerifuSetting.unloaded.Clear();
		yield break;
	}
}
