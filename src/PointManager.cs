using UnityEngine;

/// <summary>
/// ポイントを管理するクラス
/// </summary>
public class PointManager : MonoBehaviour
{
	private void Start()
	{
		InitSetting();
	}

	public void InitSetting()
	{
		MovieAdCheck();

		MovieAdSkip();
	}

	/// <summary>
	/// ポイントの増減処理
	/// </summary>
	/// <param name="val"></param>
	public void Change(int val)
	{
		//　現在のポイントを取得
		int now_point = PlayerPrefs.GetInt("Point", 0);

		// ポイントの追加
		now_point += val;

		// 追加したポイントを保存
		PlayerPrefs.SetInt("Point", now_point);
	}

	/// <summary>
	/// ステージやり直し補助
	/// </summary>
	public void Hint02_Point()
	{
		// Charges only while this stage's hint flag is not "on"; the charge sets that flag.
		if(PlayerPrefs.GetString("Hint_St" + GameManager.stage_num, "off") != "on")
		{
			if(PlayerPrefs.GetInt("Point", 0) >= 1)
			{
				Change(-1);
				PlayerPrefs.SetString("Hint_St" + GameManager.stage_num, "on");
			}
		}
	}

	/// <summary>
	/// ステージクリア保留
	/// </summary>
	public void Answer_Point()
	{
		// Charges 2 points only if the balance covers it; otherwise it does nothing.
		if(PlayerPrefs.GetString("Answer_St" + GameManager.stage_num, "off") != "on")
		{
			if(PlayerPrefs.GetInt("Point", 0) >= 2)
			{
				Change(-2);
				PlayerPrefs.SetString("Answer_St" + GameManager.stage_num, "on");
			}
		}
	}

	public void MovieAdCheck()
	{
		UnityAdsUtility.SetUnityAdsEventFinished(UnityAdsEventFinished);
	}

	/// <summary>
	/// Both a finished and a skipped video add 10 points.
	/// </summary>
	void UnityAdsEventFinished()
	{
		Change(10);
	}

	public void MovieAdSkip()
	{
		UnityAdsUtility.SetUnityAdsEventSkipped(UnityAdsEventSkipped);
	}

	void UnityAdsEventSkipped()
	{
		Change(10);
	}
}
