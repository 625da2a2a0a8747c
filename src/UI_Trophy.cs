/*
 * Shows which trophies were earned. Each earned index is stored in PlayerPrefs as "Trophy_<n>" =
 * "get", and Start repaints those entries by setting the mark sprite's colour to white and filling
 * in the title. trophy and param are read by the same index, so they need the same order and param
 * must be at least as long as trophy.
 */
using UnityEngine;

/// <summary>
/// 入手したトロフィーの管理
/// </summary>
public class UI_Trophy : MonoBehaviour
{
	/// <summary>
	/// トロフィーのデータ
	/// </summary>
	[System.Serializable]
	public struct Parameter
	{
		/// <summary>
		/// トロフィーの見出し
		/// </summary>
		public string title;

		/// <summary>
		/// トロフィーの類説
		/// </summary>
		public string description;
	}

	/// <summary>トロフィーの画面全体のオブジェクト</summary>
	public GameObject obj;

	/// <summary>入手したトロフィーのオブジェクト</summary>
	public GameObject[] trophy;

	/// <summary>トロフィーの種類</summary>
	public Parameter[] param;

	#region トロフィー取得処理
	private void Start()
	{
		TrophyLoad();
	}

	/// <summary>
	/// トロフィー取得時の処理
	/// </summary>
	/// <param name="num"></param>
	public void TrophyGet(int num)
	{
		// Children are looked up by name, so each trophy entry needs children named Trophy_Mark
		// and Trophy_Title.
		GameObject mark = this.trophy[num].transform.Find("Trophy_Mark").gameObject;
		GameObject title = this.trophy[num].transform.Find("Trophy_Title").gameObject;
		mark.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
		title.GetComponent<UILabel>().text = this.param[num].title;

		// Saved at once so that TrophyLoad restores it on the next Start; calling it twice just
		// rewrites the same key.
		PlayerPrefs.SetString("Trophy_" + num, "get");
	}

	/// <summary>
	/// トロフィーのロード
	/// </summary>
	private void TrophyLoad()
	{
		for(int count = 0; count < this.trophy.Length; count++)
		{
			if(PlayerPrefs.GetString("Trophy_" + count, "non") == "get")
			{
				GameObject mark = this.trophy[count].transform.Find("Trophy_Mark").gameObject;
				GameObject title = this.trophy[count].transform.Find("Trophy_Title").gameObject;
				mark.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
				title.GetComponent<UILabel>().text = this.param[count].title;
			}
		}
	}
	#endregion
}
