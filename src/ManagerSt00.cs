/*
 * Stage 0 manager with no behaviour of its own: Start, Gimmic, TextAction, BackBtnAction and
 * BgAction each only call the GameManager base, and the Gimmic switch has no cases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ManagerSt00 : GameManager {

	protected override IEnumerator Start ( ) {
		yield return StartCoroutine ( base.Start ( ) );

	}
	//===========ステージイベント=============================

	//===========ギミック=============================
	public override void Gimmic ( string Name ) {
		base.Gimmic ( Name );
		switch ( Name ) {
		}
	}

	//===========テキスト表示後========================
	public override	void TextAction ( string eve ) {
		base.TextAction ( eve );
	}

	//===========戻るボタンアクション================
	public override	void BackBtnAction ( ) {
		base.BackBtnAction ( );
	}

	public override void BgAction ( int num ) {
		base.BgAction ( num );
	}
}
