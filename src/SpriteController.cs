using UnityEngine;

/// <summary>
/// 番号でスプライトを切り替えるクラス
/// </summary>
public class SpriteController : MonoBehaviour
{
	/// <summary>切り替えるスプライトのリスト</summary>
	public Sprite[] sprites;

	/// <summary>
	/// n番目のスプライトを表示する
	/// </summary>
	public void ChangeNum(int n)
	{
		GetComponent<SpriteRenderer>().sprite = this.sprites[n];
	}
}
