/*
 * Extension helpers for GameObject and Transform: hiding an object, and collecting a component
 * type from direct children only.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObjectとTransformの拡張メソッド
/// </summary>
public static class Extensions
{
	/// <summary>オブジェクトを非表示にする</summary>
	public static void Disable(this GameObject obj)
	{
		obj.SetActive(false);
	}

	/// <summary>直下の子（孫は含まない）のコンポーネントのリスト</summary>
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform parent) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < parent.childCount; i++)
		{
			// Children without that component are skipped, so the list may be shorter than
			// childCount or empty.
			T c = parent.GetChild(i).GetComponent<T>();
			if (c != null) list.Add(c);
		}
		return list;
	}
}
