using UnityEngine;

/// <summary>
/// 立ち絵のマネージャー。ステージ開始時に初期設定を受ける
/// </summary>
public class CharacterManager : MonoBehaviour
{
	/// <summary>
	/// 初期設定（立ち絵の色はGameManagerのcommonsが話し手ごとに切り替える）
	/// </summary>
	public void InitSetting()
	{
	}
}
