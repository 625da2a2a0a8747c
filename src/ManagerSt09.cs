/*
 * Drives stage 9 on top of GameManager. Items fill slots 1 lemon, 2 towel, 3 light ball and 4
 * ring, and each later gimmick checks the slot an earlier pickup filled: the towel turns the light
 * ball into item 3, and item 3 opens the corridor. The lemon lights the living room either
 * directly at the switch or, at the watermelon mark, through St09_LemonAnimation, which ends in
 * the same switch, light and room state. The ring sets clear_flg, and StageClear starts on the
 * next back-button press.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt09 : GameManager {

	// ゲームの始め
	bool intro_flg;

	// レモン
	public GameObject st09_lemon;
	
	// タオル
	public GameObject st09_towel;
	
	// スイッチ
	public GameObject st09_switch;

	// リビング
	public SpriteController living_room;
	
	// ライト
	public GameObject st09_light;
	
	// ライトボール
	public GameObject st09_lightball;
	
	// 廊下
	public GameObject st09_corridor;
	
	// 入力
	public GameObject st09_input;

	// 棚の下
	public GameObject kitchen_shelf_00;
	
	// リング
	public GameObject st09_ring;
	
	// スイカのマーク
	public GameObject st09_mark;
	
	// レモン移動
	public GameObject st09_lamon_anime;
	
	// 画面回転
	public GameObject screens;

	// 開始処理
	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());
		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp");
		SerifuShow ("Intro");
	}
	
	// ギミック
	public override void Gimmic(string Name){
		base.Gimmic (Name);
		switch (Name) {
		// レモン
		case "St09_Lemon":
			st09_lemon.SetActive(false);
			ItemGet(1, "st09_item_lemon");
			SerifuShow("St09_Lemon");
			break;
		// タオル
		case "St09_Towel":
			st09_towel.SetActive(false);
			ItemGet(2, "st09_item_towel");
			SerifuShow("St09_Towel");
			break;
		// スイッチ
		case "St09_Switch":
			if (item.state.Contains ("Item1")) {
				ItemUse (1);
				// The switch goes to frame 1 with its collider off so it cannot be used twice. The
				// same four changes are repeated at the end of St09_LemonAnimation.
				st09_switch.GetComponent<SpriteController>().ChangeNum(1);
				st09_switch.GetComponent<Collider>().enabled = false;
				st09_light.SetActive(true);
				living_room.GetComponent<SpriteController>().ChangeNum(1);
				SerifuShow ("St09_OpenLight");
			} else {
				SerifuShow ("St09_Switch");
			}
			break;
		// ライト
		case "St09_Light":
			SerifuShow ("St09_Light");
			break;
		// ライトボール
		case "St09_Lightball":
			if(item.state.Contains("Item2")){
				ItemUse (2);
				// The light ball's renderer is shown and its collider disabled, so it stays in
				// place but can no longer be tapped while item 3 is granted.
				st09_lightball.GetComponent<SpriteRenderer> ().enabled = true;
				st09_lightball.GetComponent<Collider>().enabled = false;
				ItemGet(3, "st09_item_lightball");
				SerifuShow("St09_Lightbal_02");
			}else{
				SerifuShow("St09_Lightball");
			}
			break;
		// ろうか
		case "St09_Corridor":
			// Slot 3 is filled only by the light ball branch above, so the corridor needs the
			// towel step first.
			if(item.state.Contains("Item3")){
				ItemUse (3);
				UpscreenShow("TextUp");
				st09_corridor.GetComponent<SpriteController>().ChangeNum (1);
				st09_corridor.GetComponent<Collider>().enabled = false;
				living_room.GetComponent<SpriteController>().ChangeNum (1);
				SerifuShow("St09_Corridor_02");
			}else{
				UpscreenShow("TextUp");
				SerifuShow("St09_Corridor");
			}
			break;
		// 入力
		case "St09_Input":
			SerifuShow ("St09_Input");
			break;
		// リング
		case "St09_Ring":
			UpscreenClose ();
			st09_ring.SetActive(false);
			ItemGet (4, "st09_item_ring");
			SerifuShow ("Clear");
			item.ItemUseLock (true);
			clear_flg = true;
			break;
		// スイカのマーク
		case "St09_Mark":
			// Both this branch and St09_Switch call ItemUse(1) on the lemon and end with the room
			// lit.
			if (item.state.Contains ("Item1")) {
				ItemUse (1);
				StartCoroutine (St09_LemonAnimation());
			} else {
				UpscreenShow("TextUp");
				SerifuShow ("St09_Mark");
			}
			break;
		}
	}
	
	// テキストアクション
	public override void TextAction(string eve){
		base.TextAction (eve);

		if (eve == "screen_01") {
			// The screens object is flipped on its y axis before the warp.
			screens.transform.localScale = new Vector3 (1, -1, 1);
			PreStagewarp ("Screen_01");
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
	}
	
	// BG画面のアクションアクション
	public override void BgAction(int num) {
		base.BgAction (num);
	}

	// 入力クリア
	public void St09_InputClear () {
		SerifuShow ("InputClear");
		// The input's collider goes off and the shelf under the kitchen cabinet is shown.
		st09_input.GetComponent<Collider> ().enabled = false;
		kitchen_shelf_00.SetActive (true);
	}
	
	// レモンアニメーション
	IEnumerator St09_LemonAnimation(){
		// The screen stays locked for 1.2 seconds in all: 0.2 after the lemon appears, then 1
		// while its position tween plays.
		ChangeScreenLock (true);
		st09_lamon_anime.SetActive(true);
		yield return new WaitForSeconds (0.2f);
		st09_lamon_anime.GetComponent<TweenPosition>().PlayForward ();
		yield return new WaitForSeconds (1f);
		ChangeScreenLock (false);
		st09_switch.GetComponent<SpriteController>().ChangeNum(1);
		st09_switch.GetComponent<Collider>().enabled = false;
		st09_light.SetActive(true);
		living_room.GetComponent<SpriteController>().ChangeNum(1);
		UpscreenShow("TextUp");
		SerifuShow ("St09_OpenLight");
	}
}
