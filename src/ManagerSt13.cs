/*
 * Runs a short stage where solving the input ends the level through two text screens. St13_Clear
 * sets input_clear. The BackBtnAction that closes the InputClear text turns that into clear_flg
 * and shows Clear, and the next BackBtnAction then starts StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt13 : GameManager {

	bool intro_flg;

	// Gimmique
	public GameObject st13_input;







	bool input_clear;




	protected override IEnumerator  Start () {

		// 読み込み
		yield return StartCoroutine(base.Start());

		// Top画面を非表示
		ui.tool.top.obj.SetActive(false);

		// Upscreen 表示
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("Intro",0,"stage");
		
	}






	public override void Gimmic(string Name){

		base.Gimmic(Name);

		switch (Name){
		// Gimmic
		case "Cmn02_Picture":
			SerifuShow("St13_Picture",0,"stage");
			break;

		case "St13_Input":
			SerifuShow("St13_Input",0,"stage");
			break;





		}

	}




	public override void TextAction(string eve){

		base.TextAction(eve);
	}


	// テキスト終了時
	public override void BackBtnAction(){

		base.BackBtnAction();

		if(!intro_flg){
			ui.tool.top.obj.SetActive(true);
			intro_flg = true;
		}

		// This check runs before the input_clear block, so the clear_flg set below takes effect
		// only on the following BackBtnAction.
		if(clear_flg){
			StartCoroutine(StageClear());
		}

		// 入力クリア時のテキスト終了時
		if(input_clear){
			input_clear = false;
			clear_flg = true;
			UpscreenClose();
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("Clear",0,"stage");
		}

	}




	public override void BgAction(int num){
		base.BgAction(num);
	}


	public void St13_Clear(){
		st13_input.GetComponent<Collider>().enabled = false;
		item.ItemUseLock(true);
		input_clear = true;
		SerifuShow("InputClear",0,"stage");
	}







}
