/*
 * Drags the object with the pointer, moving it to the pointer's world point while keeping its own
 * depth.
 */
using UnityEngine;

/// <summary>
/// コライダーを押したままポインターに合わせてオブジェクトを動かすクラス
/// </summary>
public class Drug : MonoBehaviour
{
	/// <summary>
	/// 押している間、ポインターの位置へ移動（zはそのまま）
	/// </summary>
	void OnMouseDrag()
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}
}
