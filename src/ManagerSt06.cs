/*
 * Drives stage 6 on top of GameManager. Gimmic reacts to tapped objects by name, swapping sprites
 * and items, and StageUpdate watches the magnet on the memo close-up. The paper taken as item 1
 * must be used on the refrigerator before the memo and magnet appear there, and snapping the
 * magnet into place reveals the second memo. St06_InputClear only sets a flag; the clear text and
 * StageClear follow on later back-button presses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ManagerSt06 : GameManager {

	// ゲームの始め
	bool intro_flg;

	// 紙
	public GameObject st06_paper;

	// 上を開けた時に出る紙
	public GameObject st06_up_paper;
	bool paper_tgl;

	// 貼ってある冷蔵庫
	public GameObject st06_refrigerators;
	
	// マグネット
	public GameObject[] st06_magnet;

	// メモ
	public GameObject[] st06_memo;
	public GameObject st06_memo_dummy;

	// 上を開けた時に出るメモ
	public SpriteController st06_up_memo;
	public GameObject st06_up_magnet;
	bool magnet_on;

	// 入力クリア
	bool input_clear;
	
	// 開始処理
	protected override IEnumerator Start () {
		// Base setup finishes before the top tool bar is hidden; BackBtnAction shows it again on
		// its first call.
		yield return StartCoroutine (base.Start ());
		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("st05_item_box");
		SerifuShow ("Intro");
	}
	
	// ステージ更新
	protected override void StageUpdate () {
		base.StageUpdate ();
		// メモ
		if (up_screen.now_up == "St06_Memo" && !magnet_on) {
			// マグネットが吸い付く
			Vector3 magnet_pos = st06_up_magnet.transform.localPosition;
			// The box spans ±0.06 around (-0.48, 0.62), so a magnet left at (-0.45, 0.60) snaps to
			// that point.
			if ( magnet_pos.x < -0.42f	&& magnet_pos.x > -0.54f &&
			     magnet_pos.y < 0.68f	&& magnet_pos.y > 0.56f) {
				SerifuShow ("St06_Memo_Open");
				st06_up_magnet.GetComponent<Collider> ().enabled = false;
				st06_up_memo.ChangeNum (1);
				// With Drug and the collider removed the magnet stays fixed, and magnet_on stops
				// this check from running again.
				Destroy (st06_up_magnet.GetComponent<Drug> ());
				st06_up_magnet.transform.localPosition = new Vector3 (-0.48f, 0.62f, -0.05f);
				// Magnet sprites step from 0 to 1 at the refrigerator and from 1 to 2 here, and
				// each step hides the previous one.
				st06_memo [1].SetActive (true);
				st06_magnet [1].SetActive (false);
				st06_magnet [2].SetActive (true);
				st06_memo_dummy.GetComponent<SpriteController> ().ChangeNum (1);
				magnet_on = true;
			}
		}
	}
	
	// ギミック
	public override void Gimmic(string Name){
		base.Gimmic (Name);
		switch (Name) {
		// 紙
		case "St06_Paper":
			st06_paper.SetActive (false);
			ItemGet (1, "st06_item_Paper");
			SerifuShow ("St06_Paper");
			break;
		// 上を開けた時に出る紙
		case "St06_Up_Paper":
			// Each tap flips the close-up paper between frames 0 and 1.
			if(!paper_tgl){
				paper_tgl = true;
				st06_up_paper.GetComponent<SpriteController>().ChangeNum(1);
			}else{
				paper_tgl = false;
				st06_up_paper.GetComponent<SpriteController>().ChangeNum(0);
			}
			break;
		// 冷蔵庫
		case "St06_Refrigerators":
			// Slot 1 is filled by St06_Paper, so the refrigerator needs that pickup first.
			if (item.state.Contains ("Item1")) {
				ItemUse (1);
				st06_refrigerators.SetActive (false);
				st06_memo [0].SetActive (true);
				st06_magnet [0].SetActive (false);
				st06_magnet [1].SetActive (true);
				st06_memo_dummy.SetActive (true);
				SerifuShow ("St06_Refrigerators_02");
			} else {
				SerifuShow("St06_Refrigerators_01");
			}
			break;
		// メモ
		case "St06_Memo":
			if (magnet_on) {
				SerifuShow ("St06_Memo_02");
			} else {
				SerifuShow("St06_Memo_01");
			}
			break;
		// 入力
		case "St06_Input":
			SerifuShow("St06_Input");
			break;
		}
	}
	
	// テキストアクション
	public override void TextAction(string eve){
		base.TextAction (eve);

		if (eve == "screen_01") {
			PreStagewarp ("Screen_01");
		} else if (eve == "text_up") {
			UpscreenChange ("TextUp");
		}
	}

	// 戻るきーが押された時の処理
	public override void BackBtnAction(){
		base.BackBtnAction ();
		// ゲーム開始の処理
		if (!intro_flg) {
			ui.tool.top.obj.SetActive(true);
			intro_flg = true;
		}
		
		// クリア判定
		if (clear_flg) {
			StartCoroutine (StageClear ());
		}

		// 入力が正解の時
		if (input_clear) {
			input_clear = false;
			clear_flg = true; 
			UpscreenShow ("TextUp");
			SerifuShow ("Clear");
		}
	}
	
	// BG画面のアクションアクション
	public override void BgAction(int num) {
		base.BgAction (num);
	}

	// 入力クリア
	public void St06_InputClear () {
		SerifuShow ("InputClear");
		input_clear = true;
	}
}
