/*
 * Stage 5: Start grants item 1 first, then shows the intro. Taking the hourglass gives item 2 and
 * locks item use until the next back press. While the St05_Hourglass_Top upper screen is open,
 * StageUpdate reads device tilt each frame, and HourglassAction advances hourglass_cnt through
 * four alternating tilts. At 4, the next back press opens the item view and runs HourglassOpen,
 * which reveals the key. The key spends item 2 for item 3, item 3 opens the closet, and the box
 * gives item 4 and sets clear_flg.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt05 : GameManager {
	bool				intro_flg;

	public	GameObject	st05_hourglass;			// たて掛けてある砂時計
	public	GameObject	st05_hourglass_item;	// 砂時計の掃除アイテム
	public	GameObject	st05_hourglass_bottom;	// 砂時計下の鍵のある砂時計
	public	GameObject[]	st05_hourglass_top;		// 砂時計上の
	public	GameObject[]	st05_hourglass_on;		// 設置する
	int					hourglass_cnt;
	public float katamuki_y;

	public	GameObject	st05_key;				// 鍵
	public	GameObject	st05_box;				// 箱
	public	GameObject	closet00;
	public	GameObject	st05_closet00;

	bool st05_item2_get;

	protected override IEnumerator Start ( ) {
		ItemGet ( 01, "st04_item_book", false );
		yield return StartCoroutine ( base.Start ( ) );
		ui.tool.top.obj.SetActive ( false );

		UpscreenShow ( "TextUp", "Upscreen" );

		SerifuShow ( "Intro", 00, "stage" );
	}

	protected override void StageUpdate ( ) {
		base.StageUpdate ( );

		// hourglass_cnt below 4 stops the tilt polling after the last step; BackBtnAction then
		// moves it to 5, so HourglassOpen starts only once.
		if ( up_screen.now_up == "St05_Hourglass_Top" && hourglass_cnt < 4 ) {
			katamuki_y = Input.acceleration.y;
			HourglassAction ( );
		}
	}

	//===========ステージイベント=============================

	//===========ギミック=============================
	public override void Gimmic ( string Name ) {
		base.Gimmic ( Name );
		switch ( Name ) {
		case "St05_Hourglass":
			st05_item2_get = true;
			item.ItemUseLock ( true );
			st05_hourglass.SetActive(false);
			ItemGet(02, "st05_item_hourglass", true );

			SerifuShow ( "St05_Hourglass", 00, "stage" );
			
			break;	
		case "St05_Key":
			item.ItemUseLock ( false );
			st05_key.SetActive(false);
			UpscreenClose ( );
			ItemUse ( 02 );
			ItemGet(03, "st05_item_key", true );

			SerifuShow ( "St05_Key", 00, "stage" );
			break;	
		case "St05_Closet00":
			if ( item.state.Contains ( "Item3" ) ) {
				ItemUse ( 03 );
				closet00.SetActive ( true );
				st05_closet00.SetActive ( false );

				SerifuShow ( "St05_Closet_Open", 00, "stage" );
			}else {

				SerifuShow ( "St05_Closet00", 00, "stage" );
			}
			break;
		case "St05_Box":
			st05_box.SetActive(false);
			ItemGet(04, "st05_item_box", true );
			item.ItemUseLock(true);
			
			SerifuShow ( "Clear", 00, "stage" );
			clear_flg = true;
			break;
		case "St05_Hourglass_Top":
			UpscreenClose ( );
			UpscreenShow ( "St05_Hourglass_Top", "Upscreen" );
			SerifuShow ( "St05_Hourglass_Top", 00, "stage" );
			break;
		}
	}

	//===========テキスト表示後========================
	public override	void TextAction ( string eve ) {
		base.TextAction ( eve );
		if ( eve == "book_up" ) {
			UpscreenChange ( "st04_item_book" );
		}
	}

	//===========戻るボタンアクション================
	public override	void BackBtnAction ( ) {
		base.BackBtnAction ( );
		if ( !intro_flg ) {

			ui.tool.top.obj.SetActive ( true );
			intro_flg = true;
		}
		if ( clear_flg ) {
			StartCoroutine ( StageClear ( ) );
		}

		if ( hourglass_cnt == 4 ) {
			UpscreenShow ( "st05_item_hourglass", "Upscreen" );
			hourglass_cnt++;
			StartCoroutine ( HourglassOpen ( ) );
		}

		// Lifts the item lock set when the hourglass was taken, on the first back press after
		// that.
		if ( st05_item2_get ) {
			st05_item2_get = false;
			item.ItemUseLock ( false );
		}
	}

	public override void BgAction ( int num ) {
		base.BgAction ( num );
	}

	// 砂時計を傾けたら動かすの
	void HourglassAction ( ) {
		// Tilts must alternate: y above 0.8 at steps 0 and 2, and below -0.8 at steps 1 and 3.
		// Example: holding y at 0.9 moves 0 to 1 and then waits, since step 1 needs y under -0.8.
		// Each step flips the two top sprites and moves the placed sprite along st05_hourglass_on
		// 0, 1, 2, so the arrays need those indexes.
		if ( katamuki_y > 0.8f && hourglass_cnt == 0 ) {
			st05_hourglass_top[0].SetActive ( false );
			st05_hourglass_top[1].SetActive ( true );

			hourglass_cnt++;
		}else if ( katamuki_y < -0.8f && hourglass_cnt == 1 ) {
			st05_hourglass_top[0].SetActive ( true );
			st05_hourglass_top[1].SetActive ( false );
			st05_hourglass_on[0].SetActive ( true );

			hourglass_cnt++;
		}else if ( katamuki_y > 0.8f && hourglass_cnt == 2 ) {
			st05_hourglass_top[0].SetActive ( false );
			st05_hourglass_top[1].SetActive ( true );
			st05_hourglass_on[0].SetActive ( false );
			st05_hourglass_on[1].SetActive ( true );

			hourglass_cnt++;
		}else if ( katamuki_y < -0.8f && hourglass_cnt == 3 ) {
			st05_hourglass_top[0].SetActive ( true );
			st05_hourglass_top[1].SetActive ( false );
			st05_hourglass_on[1].SetActive ( false );
			st05_hourglass_on[2].SetActive ( true );

			hourglass_cnt++;
			item.ItemUseLock ( true );
			SerifuShow ( "St05_HourglassAction", 00, "stage" );
		}
	}

	// 最後ようそうういん
	IEnumerator HourglassOpen ( ) {
		// Locks screen changes for the one-second swap from the cleaned hourglass to the bottom
		// holding the key, then releases the lock.
		ChangeScreenLock ( true );
		st05_hourglass_item.SetActive ( false );
		st05_hourglass_bottom.SetActive ( true );
		yield return new WaitForSeconds(1f);
		st05_key.SetActive ( true );

		ChangeScreenLock ( false );
		SerifuShow ( "St05_HourglassOpen", 00, "stage" );
		ui.tool.bottom.btn_gimmic.SetActive ( false );
	}
}
