/*
 * Drives stage 10 on top of GameManager. The cake is taken as item 1 and its close-up toggles
 * between two frames. Taking the smartphone as item 2 sets clear_flg, so the next back-button
 * press starts StageClear. St10_InputClear shows both sinks, turns off the input's collider and
 * moves the input and its dummy to frame 1; a "phone" text event plays the phone sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt10 : GameManager {

	// ゲームの始め
	bool intro_flg;
	
	// ケーキ
	public GameObject st10_cake;
	public SpriteController st10_up_cake;
	bool cake_tgl;
	
	// スマホ
	public GameObject st10_smartphone;
	
	// 流し台
	public GameObject st10_sink01;
	public GameObject st10_sink02;
	public GameObject st10_input;
	public GameObject st10_input_dummy;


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
		// スマホ
		case "St10_Smartphone":
			UpscreenClose();
			st10_smartphone.SetActive(false);
			ItemGet(2, "st10_item_smartphone");
			SerifuShow("Clear");
			item.ItemUseLock(true);
			clear_flg = true;
			break;
		// ケーキ
		case "St10_Cake":
			st10_cake.SetActive(false);
			ItemGet(1, "st10_item_cake");
			SerifuShow("St10_Cake");
			break;
		// 上を開けた時に出るケーキ
		case "St10_Up_Cake":
			// cake_tgl tracks the frame shown, so successive taps give 1, 0, 1.
			if(!cake_tgl){
				cake_tgl = true;
				st10_up_cake.ChangeNum(1);
			}else{
				cake_tgl = false;
				st10_up_cake.ChangeNum(0);
			}
			break;
		// 入力
		case "St10_Input":
			SerifuShow("St10_Input");
			break;
		}
	}
	
	// テキストアクション
	public override void TextAction(string eve){
		base.TextAction (eve);
		// スマホの電子音
		if (eve == "phone") {
			AudioController.Play ("phone");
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
	public void St10_InputClear () {
		SerifuShow ("InputClear");
		st10_sink01.SetActive (true);
		st10_sink02.SetActive (true);
		st10_input.GetComponent<Collider> ().enabled = false;
		st10_input.GetComponent<SpriteController> ().ChangeNum (1);
		st10_input_dummy.GetComponent<SpriteController> ().ChangeNum (1);
	}
}
