/*
 * Drives stage 8 on top of GameManager. StageUpdate polls ZipperMove until the bag's zipper
 * reaches x 1.2, which opens the bag, shows the receipt, locks item use and hides the gimmick
 * button. Taking the receipt spends item 1, grants item 2 and turns both back on. The oil can
 * (item 3) opens the rusty door, and the ring sets clear_flg so the next back-button press starts
 * StageClear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt08 : GameManager {

	// ゲームの始め
	bool intro_flg;
	
	// かばん
	public SpriteController st03_wallet_top;
	
	// 上開いてるか
	bool zipper_open;

	// かばんの上のふた
	public GameObject st03_zipper;
	
	// かばんの中
	public GameObject st03_wallet;
	
	// レシート
	public GameObject st08_receipt;
	
	// オイル缶
	public GameObject st08_oiler;
	
	// 入力
	public GameObject st08_input;

	// ひきだし02
	public GameObject drawer02;
	
	// 鍵が必要なドア
	public GameObject door_corridor;
	public GameObject st08_corridor;
	public GameObject st08_rusty;

	// 開始処理
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());
		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp");
		SerifuShow ("Intro");
	}
	
	// ステージ更新
	protected override void StageUpdate () {
		base.StageUpdate ();
		// かばん動かす
		if (!zipper_open) {
			ZipperMove ();
		}
	}

	// ギミック
	public override void Gimmic(string Name){
		base.Gimmic (Name);
		switch (Name) {
		// かばん
		case "St03_Wallet":
			st03_wallet.SetActive (false);
			ItemGet (1, "st03_item_wallet");
			SerifuShow ("St03_Wallet");
			break;
		// 領収書
		case "St08_Receipt":
			st08_receipt.SetActive(false);
			UpscreenClose();
			ItemUse (1);
			ItemGet (2, "st08_item_receipt");
			SerifuShow ("St08_Receipt");
			item.ItemUseLock (false);
			ui.tool.bottom.btn_gimmic.SetActive (true);
			break;
		// オイル缶
		case "St08_Oiler":
			st08_oiler.SetActive(false);
			ItemGet (3, "st08_item_oiler");
			SerifuShow ("St08_Oiler");
			break;
		// 廊下のドア
		case "St08_Corridor":
			SerifuShow("St08_Corridor");
			break;
		// けいさんき
		case "St08_Calculator":
			SerifuShow("St08_Calculator");
			break;
		// 入力
		case "St08_Input":
			SerifuShow ("St08_Input");
			break;
		// 錆びたドア
		case "St08_Rasty":
			// Slot 3 is filled by St08_Oiler, so the door opens only after the oil can is taken.
			if (item.state.Contains ("Item3")) {
				ItemUse (3);
				door_corridor.SetActive (true);
				st08_corridor.SetActive(false);
				st08_rusty.SetActive(false);
				SerifuShow ("St08_OpenCorridor");
			} else {
				SerifuShow ("St08_Rasty");
			}
			break;
		// リング
		case "St08_Ring":
			SerifuShow ("St08_Ring");
			item.ItemUseLock (true);
			// Two texts are requested in a row, St08_Ring and then Clear.
			SerifuShow ("Clear");
			clear_flg = true;
			break;
		}
	}
	
	// テキストアクション
	public override void TextAction(string eve){
		base.TextAction (eve);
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
	}
	
	// BG画面のアクションアクション
	public override void BgAction(int num) {
		base.BgAction (num);
	}


	// ジッパー移動
	void ZipperMove() {
		Vector3 zipper_pos = st03_zipper.transform.localPosition;
		// The zipper's x picks the bag frame: below 0.2 shows frame 0, from 0.2 up to 1.2 shows
		// frame 1, and 1.2 or more shows frame 2 and opens the bag. So x = 0.7 shows frame 1.
		if (zipper_pos.x < 0.2f) {
			st03_wallet_top.ChangeNum (0);
		} else if (zipper_pos.x >= 0.2f && zipper_pos.x < 1.2f) {
			st03_wallet_top.ChangeNum (1);
		} else if (zipper_pos.x >= 1.2f) {
			st03_wallet_top.ChangeNum (2);
			st03_zipper.SetActive (false);
			st08_receipt.SetActive (true);
			zipper_open = true;
			// Item use and the gimmick button stay off until St08_Receipt turns them back on.
			item.ItemUseLock (true);
			SerifuShow ("St08_Zipper");
			ui.tool.bottom.btn_gimmic.SetActive (false);
		}
	}

	// 入力クリア
	public void St08_InputClear () {
		SerifuShow ("InputClear");
		st08_input.GetComponent<Collider> ().enabled = false;
		// The solved input swaps which collider is live: the input stops reacting and the second
		// drawer starts.
		drawer02.GetComponent<Collider> ().enabled = true;
	}
}
