/*
 * Runs a stage where turning a knob to a two-digit value and holding it there opens the door.
 * StageUpdate reads the knob's z angle on each call and shows the value on two digit sprites. Once
 * the value has stayed at 84 for more than a second, it sets input_clear and radio_event. The door
 * then clears without a key, and BackBtnAction shows the second radio text once the first closes.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt16 : GameManager {

	bool intro_flg;

	// Gimmique
	public GameObject st16_wallsticker;
	public GameObject st16_hint;
	public GameObject st16_up_hint;

	public GameObject st16_nob;
	// 0:10のくらい
	// 1;1のくらい

	public SpriteController[] st16_num;

	int point_mark;

	float input_time;
	bool input_clear;

	bool radio_event;
	public GameObject drug_space;
	public GameObject up06_radio;


	protected override IEnumerator  Start () {

		// 読み込み
		yield return StartCoroutine(base.Start());

		// Top画面を非表示
		ui.tool.top.obj.SetActive(false);

		// Upscreen 表示
		UpscreenShow("TextUp","Upscreen");
		SerifuShow("Intro",0,"stage");
		
	}


	protected override void StageUpdate(){
		
		if(!input_clear){
			
			float z = st16_nob.transform.localEulerAngles.z;

			// localEulerAngles.z lies from 0 to under 360, so dividing by 3.6 and truncating gives
			// 0 to 99; any angle from 302.4 to under 306 gives 84.
			point_mark = (int)(z/3.6f);
			
			// Example: a value of 84 shows 8 on st16_num[0] and 4 on st16_num[1].
			int num10 = (point_mark/10)%10;
			int num1 = (point_mark/1)%10;
			
			st16_num[0].ChangeNum(num10);
			st16_num[1].ChangeNum(num1);
			
			if(point_mark == 84){
				// Time.deltaTime is summed only while the value stays at 84, and any other value
				// resets it, so the hold must be unbroken for over one second.
				input_time += Time.deltaTime;
				if(input_time > 1){
					input_clear = true;
					radio_event = true;
					up06_radio.GetComponent<Collider>().enabled = false;
					drug_space.SetActive(false);
					SerifuShow("St16_Clear",0,"stage");	
				}	
			}else{
				input_time = 0;
			}
		}
	}






	public override void Gimmic(string Name){

		base.Gimmic(Name);

		switch (Name){
		// Gimmic
		case "St16_Wallsticker":
			st16_wallsticker.SetActive(false);
			ItemGet(1,"st16_item_wallsticker",true);
			SerifuShow("St16_Wallsticker",0,"stage");
			break;

		case "St16_Hint":
			SerifuShow("St16_Hint",0,"stage");
			break;

		case "St16_Up_Hint":
			// Using the wall sticker (Item1) here switches both hint sprites to frame 1 and makes
			// the upscreen hint tappable.
			if(item.state.Contains("Item1")){
				ItemUse(1);
				st16_hint.GetComponent<SpriteController>().ChangeNum(1);
				st16_up_hint.GetComponent<SpriteController>().ChangeNum(1);
				st16_up_hint.GetComponent<Collider>().enabled = true;
				SerifuShow("St16_Hint_Use",0,"stage");
			}

			
			break;

		case "Cmn06_Radio":
			SerifuShow("Cmn06_Radio",0,"stage");
			break;

		case "St16_Door":

			if(input_clear){
				UpscreenShow("TextUp","Upscreen");
				// 脱出
				SerifuShow("Clear",0,"stage");
				item.ItemUseLock(true);
				clear_flg = true;

			}else{
				UpscreenShow("TextUp","Upscreen");
				// ドアイベント
				SerifuShow("St16_Door",0,"stage");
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

		if(radio_event){
			radio_event = false;
			SerifuShow("St16_Clear_02",0,"stage");
		}
	}




	public override void BgAction(int num){
		base.BgAction(num);
	}




}
