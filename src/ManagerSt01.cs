/*
 * Stage 1: after the base setup, Start hides the top toolbar, opens the TextUp upper screen, shows
 * the intro dialogue and plays the alarm sound. Tapping St01_Clock hides the clock, shows the
 * clear dialogue and sets clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ManagerSt01 : GameManager {
	public	GameObject	st01_clock;

	bool				intro_flg;

	protected override IEnumerator Start ( ) {
		yield return StartCoroutine ( base.Start ( ) );
		ui.tool.top.obj.SetActive ( false );

		UpscreenShow ( "TextUp", "Upscreen" );

		SerifuShow ( "Intro", 00, "stage" );

		AudioController.Play("alerm");
	}
	//===========ステージイベント=============================

	//===========ギミック=============================
	public override void Gimmic ( string Name ) {
		base.Gimmic ( Name );
		switch ( Name ) {
		case "St01_Clock":
			st01_clock.SetActive(false);
			
			SerifuShow ( "Clear", 00, "stage" );
			clear_flg = true;
			break;
		}
	}

	//===========テキスト表示後========================
	public override	void TextAction ( string eve ) {
		base.TextAction ( eve );
		if ( eve == "shelf_up" ) {
			UpscreenChange ( "Cmn00_Shelf" );
		}else if ( eve == "text_up" ) {
			UpscreenChange ( "TextUp" );

		}
	}

	//===========戻るボタンアクション================
	public override	void BackBtnAction ( ) {
		base.BackBtnAction ( );
		// Only the first back press reveals the toolbar hidden in Start; intro_flg stops later
		// presses from repeating it.
		if ( !intro_flg ) {

			ui.tool.top.obj.SetActive ( true );
			intro_flg = true;
		}
		if ( clear_flg ) {
			StartCoroutine ( StageClear ( ) );
		}
	}

	public override void BgAction ( int num ) {
		base.BgAction ( num );
	}
}
