/*
 * Stage 4: the knife gives item 1, which cuts the ivy and reveals shelf01, and the book gives item
 * 2. Picture taps raise up_cnt to at most 2, and each back press sets both picture sprites to that
 * count. TextAction warps to screens 00, 01 or 03 by event name. St04_InputClear hides the input,
 * changes the book sprite and sets input_clear. The next back press then locks items, shows the
 * clear line and sets clear_flg, and the press after that starts StageClear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt04 : GameManager {
	bool				intro_flg;
	
	public	GameObject	st04_knife;
	int					up_cnt;

	public	SpriteController  st04_picture;	// 絵の立て掛けてあるの
	public	SpriteController  st04_up_picture;	// 立て掛けてあるの、上
	
	public	GameObject	st04_ivy;
	public	GameObject	st04_ivy_dummy;
	public GameObject shelf01;
	
	public	GameObject	st04_book;

	public	GameObject	st04_input;
	bool				input_clear;
	public	SpriteController  st04_up_book;

	protected override IEnumerator Start ( ) {
		yield return StartCoroutine ( base.Start ( ) );
		ui.tool.top.obj.SetActive ( false );

		UpscreenShow ( "TextUp", "Upscreen" );

		SerifuShow ( "Intro", 00, "stage" );
	}

	//===========ステージイベント=============================

	//===========ギミック=============================
	public override void Gimmic ( string Name ) {
		base.Gimmic ( Name );
		switch ( Name ) {
		case "St04_Knife":
			st04_knife.SetActive(false);
			ItemGet(01, "st04_item_knife", true );

			SerifuShow ( "St04_Knife", 00, "stage" );
			
			break;
		case "Cmn02_Picture":
			// Only the first two taps count and show the line; later taps do nothing.
			if ( up_cnt < 2 ) {
				up_cnt++;

				SerifuShow ( "St04_Picture", 00, "stage" );

			}else {

			}
			break;
		case "St04_Ivy":
			if ( item.state.Contains ( "Item1" ) ) {
				ItemUse ( 01 );
				st04_ivy.SetActive(false);
				st04_ivy_dummy.SetActive(false);
				shelf01.SetActive(true);

				SerifuShow ( "St04_Ivy_Cut", 00, "stage" );
			}else {
				SerifuShow ( "St04_Ivy", 00, "stage" );
			}
			break;
		case "St04_Book":
			st04_book.SetActive(false);
			UpscreenClose ( );
			ItemGet(02, "st04_item_book", true );

			SerifuShow ( "St04_Book", 00, "stage" );

			break;
		case "St04_Input":
			SerifuShow ( "St04_Input", 00, "stage" );
			break;

		}
	}

	//===========テキスト表示後========================
	public override	void TextAction ( string eve ) {
		base.TextAction ( eve );
		if ( eve == "screen_00" ) {
			PreStagewarp("Screen_00");
		}else if (eve == "screen_01") {
			PreStagewarp("Screen_01");
		}else if ( eve == "screen_03" ) {
			PreStagewarp("Screen_03");
		}

	}

	//===========戻るボタンアクション================
	public override	void BackBtnAction ( ) {
		base.BackBtnAction ( );
		if ( !intro_flg ) {

			ui.tool.top.obj.SetActive ( true );
			intro_flg = true;
		}
		// This check runs before input_clear below, so a clear set there only starts StageClear on
		// a later back press.
		if ( clear_flg ) {
			StartCoroutine ( StageClear ( ) );
		}

		// With up_cnt at 0 the sprites keep their starting frame; 1 or 2 selects that frame on
		// both the standing picture and its close-up.
		if ( up_cnt == 1 ) {
			st04_picture.ChangeNum(1);
			st04_up_picture.ChangeNum(1);
		}else if ( up_cnt == 2 ) {
			st04_picture.ChangeNum(2);
			st04_up_picture.ChangeNum(2);
		}

		if ( input_clear) {
			item.ItemUseLock(true);
			SerifuShow ( "Clear", 00, "stage" );
			input_clear = false;
			clear_flg = true;
		}
	}

	public override void BgAction ( int num ) {
		base.BgAction ( num );

	}


	public void St04_InputClear(){
		SerifuShow ( "InputClear", 00, "stage" );
		st04_input.SetActive ( false );
		st04_up_book.ChangeNum(1);
		input_clear = true;

	}

}
