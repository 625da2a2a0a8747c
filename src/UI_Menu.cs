/*
 * Holds the menu screen's objects; Init_StNum writes the current stage number into its label as
 * two digits.
 */
using UnityEngine;

/// <summary>
/// メニュー画面の制御
/// </summary>
public class UI_Menu : MonoBehaviour
{
	/// <summary>メニューUIのオブジェクト</summary>
	public GameObject obj;

	/// <summary>閉じるボタン</summary>
	public GameObject close;

	/// <summary>現在のステージ</summary>
	public UILabel st_num;

	/// <summary>現在のポイント数</summary>
	public UILabel point_label;

	#region 変数初期化メソッド
	/// <summary>
	/// ステージ番号表示の初期化処理
	/// </summary>
	public void Init_StNum()
	{
		// Same digit split as the joint label: stage 12 shows "Stage 12" and stage 5 shows "Stage
		// 05".
		int col1 = (GameManager.stage_num / 10) % 10;
		int col2 = (GameManager.stage_num / 1) % 10;
		this.st_num.text = "Stage " + col1 + "" + col2;
	}
	#endregion
}
