/*
 * Groups the top and bottom toolbar objects in serializable structs so they can be assigned in the
 * inspector. Init_Height shifts both bars' anchors by heights saved in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// ツールバーの基礎部分
/// </summary>
public class UI_Toolbar : MonoBehaviour
{
	/// <summary>
	/// 上部ツールバーの構造体
	/// </summary>
	[System.Serializable]
	public struct Toolbar_Top
	{
		/// <summary>上部ツールバーオブジェクト</summary>
		public GameObject obj;

		/// <summary>上部ツールバー左側のメニューアイコンオブジェクト</summary>
		public GameObject menu;

		/// <summary>メニューボタンオブジェクト</summary>
		public GameObject hint;

		/// <summary>現在地情報オブジェクト</summary>
		public GameObject location;
	}

	/// <summary>
	/// 下部ツールバーの構造体
	/// </summary>
	[System.Serializable]
	public struct Toolbar_Bottom
	{
		/// <summary>下部ツールバーオブジェクト</summary>
		public GameObject obj;

		/// <summary>アイテム移動アイコンオブジェクト</summary>
		public GameObject btn_move;

		/// <summary>アイテム移動左ボタンオブジェクト</summary>
		public GameObject btn_left;

		/// <summary>アイテム移動右ボタンオブジェクト</summary>
		public GameObject btn_right;

		/// <summary>表示アイテム詳細情報ボタンオブジェクト</summary>
		public GameObject btn_in;

		/// <summary>ギミック操作ボタンオブジェクト</summary>
		public GameObject btn_gimmic;

		/// <summary>クリックアイコンオブジェクト</summary>
		public GameObject btn_tap;

		/// <summary>下部ツールバー右端の閉じるボタンオブジェクト</summary>
		public GameObject btn_close;
	}

	/// <summary>
	/// 上部ツールバーの構造体
	/// </summary>
	public Toolbar_Top top;

	/// <summary>
	/// 下部ツールバーの構造体
	/// </summary>
	public Toolbar_Bottom bottom;

	#region ツールバーの位置補助
	/// <summary>
	/// ツールバーの位置最初に
	/// </summary>
	public void Init_Height()
	{
		// Both offsets fall back to 100 when no value has been saved.
		int tool_top = PlayerPrefs.GetInt("tool_top", 100);
		int tool_bottom = PlayerPrefs.GetInt("tool_bottom", 100);
		
		UI2DSprite u2d_top = this.top.obj.GetComponent<UI2DSprite>();
		UI2DSprite u2d_bottom = this.bottom.obj.GetComponent<UI2DSprite>();

		// The top bar keeps a fixed span of 128 between its anchors and moves down by tool_top.
		// The default 100 gives a top of -100 and a bottom of -228.
		u2d_top.topAnchor.absolute = 0 - tool_top;
		u2d_top.bottomAnchor.absolute = -128 - tool_top;

		// The bottom bar keeps a span of 300 and moves up by tool_bottom. The default 100 gives a
		// bottom of 100 and a top of 400.
		u2d_bottom.topAnchor.absolute = 300 + tool_bottom;
		u2d_bottom.bottomAnchor.absolute = 0 + tool_bottom;
	}
	#endregion
}
