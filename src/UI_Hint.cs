/*
 * Holds the hint panel's objects. InitSetting must run before hintweb is read, since it fetches
 * the HintWebView from this GameObject.
 */
using UnityEngine;
using EscapeSystem;

/// <summary>
/// ヒントUIを操作するクラス
/// </summary>
public class UI_Hint : MonoBehaviour
{
	/// <summary>表示非表示操作のオブジェクト</summary>
	public GameObject obj;

	/// <summary>ヒントのラベルのオブジェクト</summary>
	public UILabel hint_label;

	/// <summary>ヒントの文章を管理するクラス</summary>
	public HintTextDL text_dl;

	/// <summary>ヒントの段階</summary>
	int hint_cnt;

	public HintWebView hintweb { get; set; }

	public void InitSetting()
	{
		this.hintweb = this.gameObject.GetComponent<HintWebView>();
	}
}
