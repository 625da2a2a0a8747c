/*
 * Runs one escape stage. Start opens a phone view with the intro text, and Gimmic reacts to each
 * tapped object by its name. BgAction and the door case advance a shared door_move_flg, and
 * BackBtnAction finishes whatever the closing text left pending. present_flg and door_move_flg
 * only ever increase, so their branches must be reached in order. Setting clear_flg at the door
 * makes the next BackBtnAction start StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt11 : GameManager {

	/// <summary>
	/// False until the first BackBtnAction, which then shows the top bar that Start hid; later
	/// calls skip that step.
	/// </summary>
	bool intro_flg;

	// Gimmique
	public GameObject st11_present;
	public GameObject st11_scissors;
	public GameObject st11_key;

	public GameObject st11_input;
	public GameObject drawer_01;

	public GameObject st11_present_up;
	public GameObject st11_book;
	public SpriteController st11_up_book;
	bool book_tgl;
	/// <summary>
	/// Door sequence counter shared with BgAction: background 7 moves it from 0 to 1, the door
	/// moves 1 to 2 with a fade to Screen_01, background 1 moves 2 to 3, and the door moves 3 to 4.
	/// Any other value falls through to the plain door text.
	/// </summary>
	int door_move_flg;

	/// <summary>
	/// Box step counter: 0 until the scissors (Item2) are used on the box, then 1, then 2, after
	/// which the next tap gives the key.
	/// </summary>
	int present_flg;




	protected override IEnumerator  Start () {

		// 読み込み
		yield return StartCoroutine(base.Start());

		// Top画面を非表示
		ui.tool.top.obj.SetActive(false);

		// Upscreen 表示
		UpscreenShow("St11_Phone","Upscreen");
		SerifuShow("Intro",0,"stage");

		// Stays hidden here until the box branch that hands out the key shows it again.
		ui.tool.bottom.btn_gimmic.SetActive(false);

		AudioController.Play("phone");

	}






	public override void Gimmic(string Name){

		base.Gimmic(Name);

		switch (Name){
		// Gimmic
		case "St11_Present":
			// 笑顔の絵を非表示
			st11_present.SetActive(false);

			// 箱を取得
			ItemGet(1,"st05_item_box",true);
			// イベント
			SerifuShow("St11_Present",0,"stage");
			break;

		case "St11_Scissors":

			UpscreenClose();

			// 破れている絵を非表示
			st11_scissors.SetActive(false);

			// 鋏を獲得
			ItemGet(2,"st11_item_scissors",true);
			// イベント
			SerifuShow("St11_Scissors",0,"stage");
			break;

		case "St11_Hint_01":
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St11_Hint_01",0,"stage");
			break;

		case "St11_Hint_02":
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St11_Hint_02",0,"stage");
			break;

		case "St05_Up_Box":

			// The Item2 check comes first, so holding the scissors always takes this branch
			// whatever present_flg is. Item use and the gimmic button stay locked from here until
			// present_flg reaches 2 and the key is given.
			if(item.state.Contains("Item2")){
				// 鋏を消費
				ItemUse(2);

				// スプライトを切替
				st11_present_up.GetComponent<SpriteController>().ChangeNum(1);
				// フラグ立て
				present_flg +=1;
				// イベント
				SerifuShow("St05_Box_Open",0,"stage");
				item.ItemUseLock(true);
				ui.tool.bottom.btn_gimmic.SetActive(false);


			}else if(present_flg == 1){
				// フラグ立て
				present_flg +=1;
				// スプライトを非表示
				st11_present_up.GetComponent<SpriteController>().ChangeNum(2);

			}else if(present_flg == 2){

				// 箱を消費
				ItemUse(1);

				UpscreenClose();

				// 鍵を獲得
				ItemGet(3,"st11_item_key",true);
				// イベント
				SerifuShow("St11_Key",0,"stage");

				item.ItemUseLock(false);
				ui.tool.bottom.btn_gimmic.SetActive(true);


			}else{
				// イベント
				SerifuShow("St05_Up_Box",0,"stage");
			}


			break;

		case "St11_Door":

			// Holding the key (Item3) takes precedence over every door_move_flg step.
			if(item.state.Contains("Item3")){
				// 鍵を消費
				ItemUse(3);
				UpscreenShow("TextUp","Upscreen");
				// 脱出
				SerifuShow("Clear",0,"stage");
				item.ItemUseLock(true);
				clear_flg = true;

			}else if(door_move_flg == 1){
				// Example: once background 7 has been seen the flag is 1, so this tap makes it 2
				// and fades to Screen_01; BgAction then waits for background 1 to make it 3.
				door_move_flg +=1;
				StartCoroutine(ScreenFade("Screen_01"));

			}else if(door_move_flg == 3){
				door_move_flg +=1;
				UpscreenShow("TextUp","Upscreen");
				// 脱出
				SerifuShow("St11_Move_03",0,"stage");

			}else{
				UpscreenShow("TextUp","Upscreen");
				// ドアイベント
				SerifuShow("St11_Door",0,"stage");
			}

			break;

		case "St11_Book":
			// 本を非表示
			st11_book.SetActive(false);

			// 本を獲得
			ItemGet(4,"st04_item_book",true);

			SerifuShow("St11_Book",0,"stage");
			break;

		case "St04_Up_Book":
			// book_tgl mirrors the sprite and is true while frame 1 is shown; BackBtnAction also
			// puts it back to frame 0 when text closes.
			if(!book_tgl){
				// 本表示
				st11_up_book.ChangeNum(1);
				book_tgl = true;
			}else{
				// 本非表示
				st11_up_book.ChangeNum(0);
				book_tgl = false;
			}
			break;

		case "St11_Up_Phone":
			AudioController.Play("up_screen");
			UpscreenChange("TextUp");
			SerifuShow("Intro_02",0,"stage");
			break;

		case "St11_Input":
			SerifuShow("St11_Input",0,"stage");
			break;

		case "St08_Calculator":
			SerifuShow("St08_Calculator",0,"stage");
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
			

		// clear_flg is set only by the door branch, so the stage ends after the Clear text is
		// closed.
		if(clear_flg){
			StartCoroutine(StageClear());
		}

		if(book_tgl){
			st11_up_book.ChangeNum(0);
			book_tgl = false;
		}
	}




	public override void BgAction(int num){
		base.BgAction(num);

		if(num == 7 && door_move_flg == 0){
			door_move_flg +=1;
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St11_Move_01",0,"stage");
		}

		if(num == 1 && door_move_flg == 2){
			door_move_flg +=1;
			UpscreenShow("TextUp","Upscreen");
			SerifuShow("St11_Move_02",0,"stage");
		}
	}





	public void St11_Clear(){
		st11_input.GetComponent<Collider>().enabled = false;
		drawer_01.SetActive(true);
		SerifuShow("InputClear",0,"stage");
	}


	public void St11_Ng(){
		SerifuShow("InputNg",0,"stage");
		StartCoroutine(NGAction());
	}

	/// <summary>
	/// Blocks item use and the gimmic button for one second after a wrong input, then unlocks both.
	/// </summary>
	IEnumerator NGAction(){
		item.ItemUseLock(true);
		ui.tool.bottom.btn_gimmic.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		item.ItemUseLock(false);
		ui.tool.bottom.btn_gimmic.SetActive(true);
	}





}
