/*
 * Drives stage 7 on top of GameManager. The towel taken as item 1 is spent on the spoon. SpoonFade
 * then fades the spoon and the dirt, disables the cutlery and after one second changes the photo
 * frame. Fork and knife only answer with different text once the towel is held. Taking the bouquet
 * as item 2 sets clear_flg, and StageClear starts on the next back-button press. Screens 6 and 8
 * each show their text event once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt07 : GameManager {

	// ゲームの始め
	bool intro_flg;

	// タオル
	public GameObject st07_towel;
	
	// スプーン
	public GameObject st07_spoon;
	public GameObject st07_folk;
	public GameObject st07_knife;
	public SpriteController st07_photo_dummy;
	public GameObject door_kitchen;
	public GameObject st07_input;
	
	// ゆか
	public GameObject st07_bouquet;
	public GameObject st07_bouquet_dummy;
	
	// ほこり
	public TweenAlpha st07_dirt;
	
	// イベントスクリーン
	bool event_screen_06, event_screen_08;
	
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
		// 入力
		case "St07_Input":
			SerifuShow ("St07_Input");
			break;
		// タオル
		case "St07_Towel":
			// The collider goes off so the towel can be taken only once, while its sprite renderer
			// is turned on.
			st07_towel.GetComponent<Collider>().enabled = false;
			st07_towel.GetComponent<SpriteRenderer> ().enabled = true;
			ItemGet (1, "st07_item_towel");
			SerifuShow ("St07_Towel");
			break;
		// スプーン
		case "St07_Spoon":
			if (item.state.Contains ("Item1")) {
				ItemUse (1);
				StartCoroutine (SpoonFade ());
			} else {
				SerifuShow ("St07_Spoon");
			}
			break;
		// フォーク
		case "St07_Folk":
			// Fork and knife check for the towel but never call ItemUse; only the spoon branch
			// does.
			if (item.state.Contains ("Item1")) {
				SerifuShow ("St07_Folk_Scrub");
			} else {
				SerifuShow ("St07_Folk");
			}
			break;
		// ナイフ
		case "St07_Knife":
			if (item.state.Contains ("Item1")) {
				SerifuShow ("St07_Knife_Scrub");
			} else {
				SerifuShow ("St07_Knife");
			}
			break;
		// 睡蓮
		case "St07_Bouquet":
			UpscreenClose();
			st07_bouquet.SetActive (false);
			st07_bouquet_dummy.SetActive (false);
			ItemGet (2, "st07_item_bouquet");
			SerifuShow ("Clear");
			item.ItemUseLock (true);
			// StageClear is started from BackBtnAction rather than here, so the Clear text comes
			// first.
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
		// The event_screen flags make each screen event fire once.
		if (num == 6 && !event_screen_06) {
			event_screen_06 = true;
			UpscreenShow ("TextUp");
			SerifuShow ("St07_Screen_06");
		} else if (num == 8 && !event_screen_08) {
			event_screen_08 = true;
			UpscreenShow ("TextUp");
			SerifuShow ("St07_Screen_08");
		}
	}
	
	// 入力クリア
	public void St07_InputClear () {
		SerifuShow ("InputClear");
		door_kitchen.SetActive (true);
		st07_input.SetActive (false);
	}
	
	// スプーンフェード
	IEnumerator SpoonFade () {
		// Screen changes are locked for the one-second wait and released just before the text.
		ChangeScreenLock (true);
		st07_spoon.GetComponent<TweenAlpha>().PlayForward();
		st07_dirt.PlayForward ();
		// Disabling all three colliders keeps the cutlery from being tapped again once the spoon
		// is used.
		st07_spoon.GetComponent<Collider> ().enabled = false;
		st07_folk.GetComponent<Collider> ().enabled = false;
		st07_knife.GetComponent<Collider> ().enabled = false;
		yield return new WaitForSeconds (1f);
		st07_photo_dummy.ChangeNum (1);
		ChangeScreenLock (false);
		SerifuShow ("St07_Spoon_Scrub");
	}
}
