/*
 * Stage 3 flow: Start grants item 1 before the base setup, then shows the intro. Each frame,
 * StageUpdate drives ZipperMove until the zipper is open. ZipperMove swaps the wallet sprite by
 * the zipper's x position and finally reveals the coin. The wallet gives item 2, and the coin
 * spends it for item 3. St03_InputClear enables the drawer. Using item 3 on the upper door runs
 * KeyAnimation and sets clear_flg. ZipperMove, St03_InputClear and KeyAnimation lock item use,
 * while St03_Coin and the back press after input_clear unlock it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt03 : GameManager {
	bool				intro_flg;

	public	SpriteController	st03_wallet_top;	// 財布を開けるあれ

	bool				zipper_open;
	public	GameObject	st03_zipper;		// 財布についているファスナー
	public	GameObject	st03_coin;			// 財布につけた時に出すコイン
	public	GameObject	st03_wallet;		// はじめから置いてある財布

	public	GameObject	st03_input;			// ダイアル部分
	public GameObject drawer00;
	public GameObject[] st03_keymold;

	bool input_clear;

	protected override IEnumerator Start ( ) {
		// Granted before base.Start runs, so the calendar item is already in the inventory during
		// setup.
		ItemGet ( 01, "st02_item_calender", false );
		yield return StartCoroutine ( base.Start ( ) );
		ui.tool.top.obj.SetActive ( false );

		UpscreenShow ( "TextUp", "Upscreen" );

		SerifuShow ( "Intro", 00, "stage" );
	}

	protected override void StageUpdate ( ) {
		base.StageUpdate ( );

		// zipper_open stops the polling once the zipper reaches the end, so the open branch of
		// ZipperMove runs only once.
		if ( !zipper_open ) {
			ZipperMove ( );
		}
	}

	//===========ステージイベント=============================

	//===========ギミック=============================
	public override void Gimmic ( string Name ) {
		base.Gimmic ( Name );
		switch ( Name ) {
		case "St03_Input":
			SerifuShow ( "St03_Input", 00, "stage" );
			break;
		case "St03_Wallet":
			st03_wallet.SetActive(false);
			ItemGet(02, "st03_item_wallet", true );

			SerifuShow ( "St03_Wallet", 00, "stage" );
			
			break;	
		case "St03_Coin":
			item.ItemUseLock(false);
			st03_wallet.SetActive(false);
			UpscreenClose ( );
			ItemUse ( 02 );
			ItemGet(03, "st03_item_coin", true );

			SerifuShow ( "St03_Coin", 00, "stage" );
			break;	
		case "St03_Door":
			SerifuShow ( "St03_Door", 00, "stage" );
			break;	
		case "St03_Up_Door":
			if ( item.state.Contains ( "Item3" ) ) {
				ItemUse ( 03 );
				StartCoroutine ( KeyAnimation ( ) );
			}else {
				SerifuShow ( "St03_Up_Door", 00, "stage" );
			}
			break;
		}
	}
	

	//===========テキスト表示後========================
	public override	void TextAction ( string eve ) {
		base.TextAction ( eve );
		if ( eve == "calender_up" ) {
			UpscreenChange ( "st02_item_calender" );
		}else if ( eve == "text_up" ) {
			UpscreenChange ( "TextUp" );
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

		// input_clear is set by St03_InputClear; the next back press clears it and lifts the item
		// lock that method set.
		if ( input_clear ) {
			input_clear = false;
			item.ItemUseLock(false);
		}
	}

	public override void BgAction ( int num ) {
		base.BgAction ( num );
	}

	// ファスナーを開ける
	void ZipperMove ( ) {
		Vector3 pos = st03_zipper.transform.localPosition;

		// Example: x = 0.5 shows wallet frame 1, and x = 1.3 shows frame 2, hides the zipper,
		// shows the coin and sets zipper_open. Exactly 0.2 or 1.2 goes to the higher frame.
		if ( pos.x < 0.2f ) {
			st03_wallet_top.ChangeNum(0);
		}else if( pos.x >= 0.2f && pos.x < 1.2f ) {
			st03_wallet_top.ChangeNum(1);
		}else if( pos.x >= 1.2f ) {
			st03_wallet_top.ChangeNum(2);
			st03_zipper.SetActive ( false );
			st03_coin.SetActive ( true );
			zipper_open = true;
			item.ItemUseLock(true);

			SerifuShow ( "St03_Zipper", 00, "stage" );
			ui.tool.bottom.btn_gimmic.SetActive ( false );
		}
	}

	public void St03_InputClear(){
		SerifuShow ( "InputClear", 00, "stage" );
		st03_input.GetComponent<Collider> ( ).enabled = false;
		drawer00.GetComponent<Collider> ( ).enabled = true;
		item.ItemUseLock(true);
		input_clear = true;

	}


	// 最後の鍵のアニメーション
	IEnumerator KeyAnimation ( ) {
		// Locks screen changes while st03_keymold 0 is swapped for 1, then 2, each held one second
		// before all are hidden; the array needs at least three entries.
		ChangeScreenLock ( true );
		st03_keymold[0].SetActive ( false );
		st03_keymold[1].SetActive ( true );
		yield return new WaitForSeconds(1f);
		st03_keymold[1].SetActive ( false );
		st03_keymold[2].SetActive ( true );
		yield return new WaitForSeconds(1f);
		st03_keymold[2].SetActive ( false );

		ChangeScreenLock ( false );
		item.ItemUseLock(true);
		
		SerifuShow ( "Clear", 00, "stage" );
		clear_flg = true;
	}
}
