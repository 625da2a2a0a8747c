using UnityEngine;

/// <summary>
/// ステージクリア時の装置接合の演出
/// </summary>
public class UI_Clear : MonoBehaviour
{
	/// <summary>装置接合UIのオブジェクト</summary>
	public GameObject obj;

	/// <summary>装置接合UIが演出を終えてクリアボタンの表示の操作のオブジェクト</summary>
	public GameObject btn_clear;
}
