/*
 * Stage 2 item chain: the St02_Bar gimmick hides the bar and gives item 1. St02_Calender clears
 * the stage only while item 1 is held. In that case it spends item 1, gives item 2, locks item use
 * and sets clear_flg; otherwise it shows a hint line. The first back press shows the top toolbar,
 * and a back press with clear_flg set starts StageClear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ManagerSt02 : GameManager {
	public	GameObject	st02_bar;
	public	GameObject	st02_calender;
	bool				intro_flg;

	protected override IEnumerator Start ( ) {
		yield return StartCoroutine ( base.Start ( ) );
		ui.tool.top.obj.SetActive ( false );

		UpscreenShow ( "Cmn02_Sofa01", "Upscreen" );

		SerifuShow ( "Intro", 00, "stage" );
	}
	//===========ステージイベント=============================

	//===========ギミック=============================
	public override void Gimmic ( string Name ) {
		base.Gimmic ( Name );
		switch ( Name ) {
		case "St02_Bar":
			st02_bar.SetActive(false);
			ItemGet(01, "st02_item_bar", true );

			SerifuShow ( "St02_Bar", 00, "stage" );
			
			break;
		case "St02_Calender":
			if ( item.state.Contains ( "Item1" ) ) {
				ItemUse ( 01 );
				ItemGet(02, "st02_item_calender", true );
				
				item.ItemUseLock ( true );

				SerifuShow ( "Clear", 00, "stage" );
				clear_flg	=true;
			}else {
				SerifuShow ( "St02_Calender", 00, "stage" );
			}
			break;
		}
	}

	//===========テキスト表示後========================
	public override	void TextAction ( string eve ) {
		base.TextAction ( eve );
	}

	//===========戻るボタンアクション================
	public override	void BackBtnAction ( ) {
		base.BackBtnAction ( );
		if ( !intro_flg ) {

			ui.tool.top.obj.SetActive ( true );
			intro_flg = true;
			// The calendar becomes tappable only here, after the first back press, because this is
			// where its collider is switched on.
			st02_calender.GetComponent<Collider>().enabled = true;
		}
		if ( clear_flg ) {
			StartCoroutine ( StageClear ( ) );
		}
	}

	public override void BgAction ( int num ) {
		base.BgAction ( num );
	}
}
