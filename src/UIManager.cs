/*
 * Ties together the toolbar, menu, joint, clear, hint and fade views. InitSetting applies the
 * saved toolbar offsets, writes stage numbers into the menu and joint labels, shows the fade
 * object and fetches the hint web view. The show and hide methods swap the toolbars with the menu
 * or joint screen. When an AdManager singleton exists they also hide or show the upper and lower
 * banners, and they toggle the rectangle ad when AdManager.IsAd is true.
 */
using UnityEngine;

/// <summary>
/// UIのマネージャー
/// </summary>
public class UIManager : MonoBehaviour
{
	/// <summary>一番上と一番下のバー</summary>
	public UI_Toolbar tool;

	/// <summary>メニュー</summary>
	public UI_Menu menu;

	/// <summary>接合演出</summary>
	public UI_Joint joint;

	/// <summary>ゲームクリア演出</summary>
	public UI_Clear clear;

	/// <summary>ヒント</summary>
	public UI_Hint hint;

	/// <summary>フェードアウト</summary>
	public UI_Fade fade;


	#region 初期設定
	/// <summary>
	/// 初期設定
	/// </summary>
	public void InitSetting()
	{
		// 保存しておいたツールバーの高さを反映
		tool.Init_Height();

		// ステージ番号を表記
		menu.Init_StNum();

		// 装置の接合が成功した時に表示されるステージ番号を表記
		joint.Init_StNum();

		// フェードオブジェクトを出現させる
		fade.obj.SetActive(true);

		// ヒントのインスタンスを設定
		hint.InitSetting();

		// hint.InitSetting has to run before this line because it assigns hintweb.
		Debug.Log(this.hint.hintweb.__url);
	}
	#endregion

	/// <summary>
	/// メニューを表示する
	/// </summary>
	public void MenuEnable()
	{
		// Ad changes are skipped on stage 1 here; MenuDisable has no such stage check.
		if(Singleton<AdManager>.Instance != null && GameManager.stage_num != 1)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");

			if(AdManager.IsAd)
			{
				Singleton<AdManager>.Instance.RectangleShow("レクタングル");
			}
		}

		tool.top.obj.SetActive(false);
		tool.bottom.obj.SetActive(false);
		menu.obj.SetActive(true);
	}

	/// <summary>
	/// メニューを非表示にする
	/// </summary>
	public void MenuDisable()
	{
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");

			if(AdManager.IsAd)
			{
				Singleton<AdManager>.Instance.RectangleHide("レクタングル");
			}
		}

		menu.obj.SetActive(false);
		tool.top.obj.SetActive(true);
		tool.bottom.obj.SetActive(true);
	}

	/// <summary>
	/// 接合演出
	/// </summary>
	public void JointEnable()
	{
		// The clear view is hidden while the joint view is shown, and the toolbars are left as
		// they are.
		joint.obj.SetActive(true);
		clear.obj.SetActive(false);

		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");

			if(AdManager.IsAd)
			{
				Singleton<AdManager>.Instance.RectangleShow("レクタングル");
			}
		}
	}
}
