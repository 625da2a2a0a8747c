/*
 * Switches between a fixed set of screens by swapping positions. The target screen is moved to the
 * centre position recorded at init, and the screen being left takes the target's old position.
 * ScreenWarp maps each screen name to an index and a floor number. LeftMove, RightMove and
 * CenterMove pick the target from floor and now_staget, and GameManager.stage_num decides between
 * screens 6 and 7. InitSetting has to run before any move so that center_pos holds screen 0's
 * position.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 画面のシーンを管理するクラス
/// </summary>
public class ScreenManager : MonoBehaviour
{
	#region 変数
	// スクリーンセットが収容される親オブジェクト
	[SerializeField]
	private List<GameObject> screen_set;

	// スクリーンの名前が収容されたリスト
	public List<string> screen_name;

	// UIブロッカー
	public GameObject blocker;

	/// <summary>
	/// 画面のフェードイン、フェードアウトをハンドルするTweenAlpha
	/// </summary>
	public TweenAlpha screen_fade;



	// 画面中央の座標
	public Vector3 center_pos { get; set; }

	// 現在の位置
	public int now_staget { get; set; }

	// 前の位置
	public int prev_staget { get; set; }

	// 現在のフロア
	public int floor { get; set; }



	// スクリーンの名前を取得するのに使う辞書
	static Dictionary<string, int> screen_dic;
	#endregion



	/// <summary>
	/// Screen 0 is taken to be at the centre when this runs, and its position becomes the point
	/// every target screen is moved to.
	/// </summary>
	public void InitSetting()
	{
		// パネルの中央位置取得
		this.center_pos = this.screen_set[0].transform.localPosition;

		// 初期位置
		this.now_staget = 0;
	}

	/// <summary>
	///  すべてのスクリーンを重ねる処理
	/// </summary>
	void ScreenMerge()
	{
		// Starts at 1 so screen 0 stays in place; every other screen is stacked on the centre
		// point and deactivated.
		for(int count = 1; count < this.screen_set.Count; count++)
		{
			this.screen_set[count].transform.localPosition = this.center_pos;

			this.screen_set[count].SetActive(false);
		}
	}

	/// <summary>
	/// 移動先のスクリーンを画面中央にもってくる処理
	/// </summary>
	void ScreenToggle()
	{
		// Order matters here. The previous screen must copy the target's current position before
		// the target moves to the centre; otherwise it would copy the centre. For example, going
		// from 0 to 1 puts screen 0 wherever screen 1 sat.
		this.screen_set[this.prev_staget].transform.localPosition = this.screen_set[this.now_staget].transform.localPosition;

		this.screen_set[this.now_staget].transform.localPosition = this.center_pos;
	}

	/// <summary>
	/// スクリーンの画面位置を動かす
	/// </summary>
	/// <param name="stagename"></param>
	public void ScreenWarp(string stagename)
	{
		// ここは全てのスクリーンの名前を対応させる必要あり
		switch(stagename)
		{
			// Each case sets floor because the move methods branch on it. prev_staget is saved
			// before now_staget changes so that ScreenToggle can swap the two. A name with no case
			// leaves all state and positions unchanged.
			case "Screen_00":
				this.floor = 0;
				this.prev_staget = this.now_staget;
				this.now_staget = 0;
				ScreenToggle();
				break;

			case "Screen_01":
				this.floor = 0;
				this.prev_staget = this.now_staget;
				this.now_staget = 1;
				ScreenToggle();
				break;

			case "Screen_02":
				this.floor = 0;
				this.prev_staget = this.now_staget;
				this.now_staget = 2;
				ScreenToggle();
				break;

			case "Screen_03":
				this.floor = 1;
				this.prev_staget = this.now_staget;
				this.now_staget = 3;
				ScreenToggle();
				break;

			case "Screen_04":
				this.floor = 2;
				this.prev_staget = this.now_staget;
				this.now_staget = 4;
				ScreenToggle();
				break;

			case "Screen_05":
				this.floor = 2;
				this.prev_staget = this.now_staget;
				this.now_staget = 5;
				ScreenToggle();
				break;

			case "Screen_06":
				this.floor = 2;
				this.prev_staget = this.now_staget;
				this.now_staget = 6;
				ScreenToggle();
				break;

			case "Screen_07":
				this.floor = 2;
				this.prev_staget = this.now_staget;
				this.now_staget = 7;
				ScreenToggle();
				break;

			case "Screen_08":
				this.floor = 3;
				this.prev_staget = this.now_staget;
				this.now_staget = 8;
				ScreenToggle();
				break;

			case "Screen_09":
				this.floor = 4;
				this.prev_staget = this.now_staget;
				this.now_staget = 9;
				ScreenToggle();
				break;

			case "Screen_10":
				this.floor = 4;
				this.prev_staget = this.now_staget;
				this.now_staget = 10;
				ScreenToggle();
				break;

			case "Screen_11":
				this.floor = 4;
				this.prev_staget = this.now_staget;
				this.now_staget = 11;
				ScreenToggle();
				break;

			case "Screen_12":
				this.floor = 5;
				this.prev_staget = this.now_staget;
				this.now_staget = 12;
				ScreenToggle();
				break;

			case "Screen_13":
				this.floor = 5;
				this.prev_staget = this.now_staget;
				this.now_staget = 13;
				ScreenToggle();
				break;

			case "Screen_14":
				this.floor = 5;
				this.prev_staget = this.now_staget;
				this.now_staget = 14;
				ScreenToggle();
				break;
		}
	}

	public void LeftMove()
	{
		// Floor 0 is a ring of three screens. Left goes 0→2, 1→0 and 2→1, the reverse of
		// RightMove.
		if(this.floor == 0)
		{
			switch(this.now_staget)
			{
				case 0:
					ScreenWarp("Screen_02");
					break;

				case 1:
					ScreenWarp("Screen_00");
					break;

				case 2:
					ScreenWarp("Screen_01");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
		else if(this.floor == 2)
		{
			// On floor 2 only screen 5 has a left neighbour, screen 4. Floors with no branch here,
			// such as 1 and 3, do nothing.
			switch(this.now_staget)
			{

				case 5:
					ScreenWarp("Screen_04");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
		else if(this.floor == 4)
		{
			switch(this.now_staget)
			{
				// Floor 4 has two reachable screens, so left and right both swap 9 and 10; screen
				// 11 falls to the log.
				case 9:
					ScreenWarp("Screen_10");
					break;

				case 10:
					ScreenWarp("Screen_09");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
		else if(this.floor == 5)
		{
			switch(this.now_staget)
			{
				case 13:
					ScreenWarp("Screen_12");
					break;

				case 14:
					ScreenWarp("Screen_13");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
	}

	public void RightMove()
	{
		if(this.floor == 0)
		{
			switch(this.now_staget)
			{
				case 0:
					ScreenWarp("Screen_01");
					break;

				case 1:
					ScreenWarp("Screen_02");
					break;

				case 2:
					ScreenWarp("Screen_00");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
		else if(this.floor == 2)
		{
			switch(this.now_staget)
			{
				case 5:

					// Stage numbers below 11 go to screen 6, and 11 and above go to screen 7;
					// CenterMove uses the same split when coming back from floor 3.
					if(GameManager.stage_num < 11)
					{
						ScreenWarp("Screen_06");
					}
					else
					{
						ScreenWarp("Screen_07");
					}

					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
		else if(this.floor == 4)
		{
			switch(this.now_staget)
			{
				case 9:
					ScreenWarp("Screen_10");
					break;

				case 10:
					ScreenWarp("Screen_09");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
		else if(this.floor == 5)
		{
			switch(this.now_staget)
			{
				// Right steps up along 12–13–14, and screen 14 has no case and logs.
				case 12:
					ScreenWarp("Screen_13");
					break;

				case 13:
					ScreenWarp("Screen_14");
					break;

				default:
					Debug.Log("Stage Load Error ----> Staget = " + this.now_staget);
					break;
			}
		}
	}

	public void CenterMove()
	{
		// Floor 1 returns to screen 1, screens 6 and 7 return to 5, and floor 3 returns to 6 or 7
		// by stage number. Screen 4 on floor 2 and any other floor do nothing.
		if(this.floor == 1)
		{
			AudioController.Play("door");
			ScreenWarp("Screen_01");
		}
		else if(this.floor == 2 && this.now_staget == 4)
		{
		}
		else if(this.floor == 2 && this.now_staget == 6)
		{
			AudioController.Play("btn_move");
			ScreenWarp("Screen_05");
		}
		else if(this.floor == 2 && this.now_staget == 7)
		{
			AudioController.Play("btn_move");
			ScreenWarp("Screen_05");
		}
		else if(this.floor == 3)
		{
			AudioController.Play("door");
			if(GameManager.stage_num < 11)
			{
				ScreenWarp("Screen_06");
			}
			else
			{
				ScreenWarp("Screen_07");
			}
		}
	}
}
