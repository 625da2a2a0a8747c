/*
 * Writes the current stage number into the joint label as a two-digit clear message.
 */
using UnityEngine;

/// <summary>
/// ステージクリア時の装置接合の処理
/// </summary>
public class UI_Joint : MonoBehaviour
{
	#region 変数
	/// <summary>装置接合UIのオブジェクト</summary>
	public GameObject obj;

	/// <summary>現在のステージ</summary>
	public UILabel st_num;
	#endregion

	#region 現在のステージ名を表示する処理
	/// <summary>
	/// 現在のステージ名を表示する処理
	/// </summary>
	public void Init_StNum()
	{
		// Keeps only the last two digits, zero-padded. Stage 7 gives "Stage Clear 07" and stage
		// 123 gives "Stage Clear 23".
		int col1 = (GameManager.stage_num / 10) % 10;
		int col2 = (GameManager.stage_num / 1) % 10;
		this.st_num.text = "Stage Clear " + col1 + "" + col2;
	}
	#endregion
}
