/*
 * Runs a stage where two paper pieces combine into a third and a key (Item4) opens the door.
 * Picking up each paper gives Item1 or Item2. Tapping either paper's upscreen while the other
 * piece is held uses both and gives Item3. St15_InputClear shows the two sink objects and turns
 * off the input collider, and the door sets clear_flg so BackBtnAction starts StageClear after the
 * Clear text.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt15 : GameManager {

	bool intro_flg;

	// Gimmique
	public GameObject st15_paper_01;
	public GameObject st15_paper_01_dummy;

	public GameObject st15_paper_02;	

	public GameObject st15_sink01;
	public GameObject st15_sink02;

	public GameObject st15_input;

	public GameObject st15_key;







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
		case "St15_Input":
			SerifuShow("St15_Input",0,"stage");
			break;

		case "St15_Trashbox":
			SerifuShow("St15_Trashbox",0,"stage");
			break;

		case "St15_Key":

			// 鍵を非表示
			st15_key.SetActive(false);

			// 鍵を獲得
			ItemGet(4,"st11_item_key",true);
			// イベント
			SerifuShow("St15_Key",0,"stage");

			break;





		case "St15_Paper_01":

			// 紙を非表示
			st15_paper_01.SetActive(false);
			// The dummy is hidden along with the real paper so neither stays visible after pickup.
			st15_paper_01_dummy.SetActive(false);

			// 紙を獲得
			ItemGet(1,"st15_item_paper_01",true);
			// イベント
			SerifuShow("St15_Paper_01",0,"stage");

			break;

		case "St15_Paper_02":
			// 紙を非表示
			st15_paper_02.SetActive(false);

			// 紙を獲得
			ItemGet(2,"st15_item_paper_02",true);
			// イベント
			SerifuShow("St15_Paper_02",0,"stage");
			break;

		case "St15_Up_Paper_01":
			// Viewing paper 1 combines only while paper 2 is held, and the case below is the
			// mirror of this one. Without the other piece the tap does nothing.
			if(item.state.Contains("Item2")){
				ItemUse(1);
				ItemUse(2);
				ItemGet(3,"st15_item_paper_03",true);
					// イベント
				SerifuShow("St15_Paper_03",0,"stage");
			}

			break;

		case "St15_Up_Paper_02":
			if(item.state.Contains("Item1")){
				ItemUse(1);
				ItemUse(2);
				ItemGet(3,"st15_item_paper_03",true);
					// イベント
				SerifuShow("St15_Paper_03",0,"stage");
			}

			break;

		case "St15_Door":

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
				SerifuShow("St15_Door",0,"stage");
			}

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

		if(clear_flg){
			StartCoroutine(StageClear());
		}

	}




	public override void BgAction(int num){
		base.BgAction(num);
	}




	public void St15_InputClear(){
		SerifuShow("InputClear",0,"stage");
		st15_sink01.SetActive(true);
		st15_sink02.SetActive(true);
		// Turning off the collider stops the solved input from being tapped again.
		st15_input.GetComponent<Collider>().enabled = false;
	}





}
