/*
 * Holds dialogue events: each Data has a name and its lines, each line a character, position, text
 * and event string. Every new instance joins the static unloaded list until LoadXmlUtility.ILoad
 * fills it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// セリフの設定（データはLoadXmlUtility.ILoadが読み込む）
/// </summary>
public class SerifuSetting : Object
{
	public enum Character { None, Woman, Nurse }

	public enum Position { Left, Right, Center }

	[System.Serializable]
	public class Param
	{
		public Character chara;
		public Position pos;
		public string text;
		public string eve;
	}

	[System.Serializable]
	public class Data
	{
		public string name;
		public Param[] param;
	}

	/// <summary>テキストイベントのリスト</summary>
	public Data[] data;

	/// <summary>まだデータを読み込んでいない設定</summary>
	internal static readonly List<SerifuSetting> unloaded = new List<SerifuSetting>();

	public SerifuSetting()
	{
		unloaded.Add(this);
	}
}
