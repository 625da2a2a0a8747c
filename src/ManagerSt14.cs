/*
 * Runs a stage where three shoe items fill three slots and a correct order opens a shelf holding
 * the door key. Each slot case takes the first of Item1, Item2 and Item3 that item.state contains,
 * records it in input_num and raises input_cnt; the third placement calls InputCheck. A wrong
 * order hands all three shoes back and empties the slots, while a right one reveals
 * st14_shelf_open. The key (Item4) at the door sets clear_flg for BackBtnAction.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt14 : GameManager {

	bool intro_flg;

	// Gimmique
	public GameObject st14_boots;
	public GameObject st14_sandal;
	public GameObject st14_sneakers;
	public GameObject st14_key;

	public GameObject st14_shelf;
	public GameObject st14_shelf_open;

	public SpriteController st14_corridor;

	// 正解数字に応じたものを配列にInspectorから入れてね
	public GameObject[] st14_input;
	/// <summary>
	/// Item number placed in each slot, 0 while empty; the right answer is 1, 2, 3.
	/// </summary>
	int[] input_num = new int[3];
	/// <summary>
	/// Number of slots filled so far; InputCheck runs when it reaches 3.
	/// </summary>
	int input_cnt;

	/// <summary>
	/// Nine shoe images, indexed as slot + 3 × (item − 1). For example, slot 0 with Item2 shows
	/// element 3, and slot 2 with Item3 shows element 8.
	/// </summary>
	public GameObject[] st14_shoes;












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
		case "St14_Shelf":
			SerifuShow("St14_Shelf",0,"stage");
			break;
		
		case "Cmn02_Picture":
			SerifuShow("St14_Picture",0,"stage");
			break;

		case "St14_Boots":

			// ブーツを非表示
			st14_boots.SetActive(false);

			// ブーツを獲得
			ItemGet(1,"st14_item_boots",true);
			// イベント
			SerifuShow("St14_Boots",0,"stage");

			break;

		case "St14_Sandal":
			// サンダルを非表示
			st14_sandal.SetActive(false);

			// サンダルを獲得
			ItemGet(2,"st14_item_sandal",true);
			// イベント
			SerifuShow("St14_Sandal",0,"stage");
			break;
		
		case "St14_Key":
			// 鍵を非表示
			st14_key.SetActive(false);
			// Turning off the shelf collider stops the shelf text from being opened again after
			// the key is taken.
			st14_shelf.GetComponent<Collider>().enabled = false;
			UpscreenClose();
			// 鍵を獲得
			ItemGet(4,"st11_item_key",true);
			break;

		case "St14_Input_01":
			// The checks run in the order 1, 2, 3, so if several items are held the lowest number
			// is placed. If none is held, nothing changes and input_cnt is not raised.
			if(item.state.Contains("Item1")){
				ItemUse(1);
				st14_shoes[0].SetActive(true);
				st14_input[0].SetActive(false);
				input_num[0] = 1;
				input_cnt +=1;

			}else if(item.state.Contains("Item2")){
				ItemUse(2);
				st14_shoes[3].SetActive(true);
				st14_input[0].SetActive(false);
				input_num[0] = 2;
				input_cnt +=1;
				
			} else if(item.state.Contains("Item3")){
				ItemUse(3);
				st14_shoes[6].SetActive(true);
				st14_input[0].SetActive(false);
				input_num[0] = 3;
				input_cnt +=1;
			}

			if(input_cnt == 3){
				InputCheck();
			}

			break;

		case "St14_Input_02":
			if(item.state.Contains("Item1")){
				ItemUse(1);
				st14_shoes[1].SetActive(true);
				st14_input[1].SetActive(false);
				input_num[1] = 1;
				input_cnt +=1;

			}else if(item.state.Contains("Item2")){
				ItemUse(2);
				st14_shoes[4].SetActive(true);
				st14_input[1].SetActive(false);
				input_num[1] = 2;
				input_cnt +=1;
				
			} else if(item.state.Contains("Item3")){
				ItemUse(3);
				st14_shoes[7].SetActive(true);
				st14_input[1].SetActive(false);
				input_num[1] = 3;
				input_cnt +=1;
			}

			if(input_cnt == 3){
				InputCheck();
			}

			break;

		case "St14_Input_03":
			if(item.state.Contains("Item1")){
				ItemUse(1);
				st14_shoes[2].SetActive(true);
				st14_input[2].SetActive(false);
				input_num[2] = 1;
				input_cnt +=1;

			}else if(item.state.Contains("Item2")){
				ItemUse(2);
				st14_shoes[5].SetActive(true);
				st14_input[2].SetActive(false);
				input_num[2] = 2;
				input_cnt +=1;
				
			} else if(item.state.Contains("Item3")){
				ItemUse(3);
				st14_shoes[8].SetActive(true);
				st14_input[2].SetActive(false);
				input_num[2] = 3;
				input_cnt +=1;
			}

			if(input_cnt == 3){
				InputCheck();
			}
			break;







		case "St14_Door":

			if(item.state.Contains("Item4")){
				// 鍵を消費
				ItemUse(4);
				UpscreenShow("TextUp","Upscreen");
				// 脱出
				SerifuShow("Clear",0,"stage");
				item.ItemUseLock(true);
				clear_flg = true;

			}else{
				UpscreenShow("TextUp","Upscreen");
				// ドアイベント
				SerifuShow("St14_Door",0,"stage");
			}

			break;





		}

	}




	public override void TextAction(string eve){

		base.TextAction(eve);

		// スニーカー獲得
		if(eve == "item_get"){
			// スニーカーを非表示
			st14_sneakers.SetActive(false);

			// スニーカーを獲得
			ItemGet(3,"st14_item_sneakers",false);
			UpscreenChange("st14_item_sneakers");
		}


	}


	// テキスト終了時
	public override void BackBtnAction(){

		base.BackBtnAction();

		if(!intro_flg){
			ui.tool.top.obj.SetActive(true);
			intro_flg = true;
		}

		if(clear_flg){
			StartCoroutine(StageClear());
		}

	}




	public override void BgAction(int num){
		base.BgAction(num);
	}


	void InputCheck(){
		// Example: boots in slot 1, sandals in slot 2 and sneakers in slot 3 give 1, 2, 3 and
		// clear the puzzle; any other order goes to InputNg.
		if(input_num[0] ==1 && input_num[1]==2 && input_num[2]==3){
			StartCoroutine(InputClear());
		}else{
			StartCoroutine(InputNg());

		}
	}

	IEnumerator InputClear(){
		st14_corridor.ChangeNum(1);
		ChangeScreenLock(true);
		yield return new WaitForSeconds(1f);
		st14_shelf_open.SetActive(true);
		ChangeScreenLock(false);
		SerifuShow("InputClear",0,"stage");
	}

	/// <summary>
	/// After a one-second locked pause, hides all shoes, shows every slot again with input_num set
	/// to 0, gives items 1 to 3 back and resets input_cnt, so the puzzle can be retried from
	/// scratch.
	/// </summary>
	IEnumerator InputNg(){
		ChangeScreenLock(true);
		yield return new WaitForSeconds(1f);
		for(int i = 0;i<st14_shoes.Length;i++){
			st14_shoes[i].SetActive(false);
		}

		for(int i = 0;i<st14_input.Length;i++){
			st14_input[i].SetActive(true);
			input_num[i] = 0;
		}

		ItemGet(1,"st14_item_boots",false);
		ItemGet(2,"st14_item_sandal",false);
		ItemGet(3,"st14_item_sneakers",false);
		input_cnt = 0;
		ChangeScreenLock(false);

		SerifuShow("InputNg",0,"stage");
	}









}
