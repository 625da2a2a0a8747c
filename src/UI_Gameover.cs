/*
 * Holds references to the parts of the game-over prompt; TweenEnd reveals the button frame, and
 * nothing in this class hides it again.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバー時に確認を行うUI
/// </summary>
public class UI_Gameover : MonoBehaviour
{
	/// <summary>ゲームオーバー時に確認を行うのオブジェクト</summary>
	public GameObject obj;

	/// <summary>確認を行うのUIの見出しのオブジェクト</summary>
	public GameObject title;

	/// <summary>ボタンの枠</summary>
	public GameObject btn_frame;

	/// <summary>はいのボタンのオブジェクト</summary>
	public GameObject btn_yes;

	/// <summary>いいえのボタンのオブジェクト</summary>
	public GameObject btn_no;

	#region タイトル表示の演出が終わったタイミングでボタンを表示させる処理
	/// <summary>
	/// タイトル表示の演出が終わったタイミングでボタンを表示させる処理
	/// </summary>
	public void TweenEnd()
	{
		this.btn_frame.SetActive(true);
	}
	#endregion
}
