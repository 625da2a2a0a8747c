/*
 * Runs a stage whose door needs a key (Item1), with a small two-button pocket game and a faucet
 * sequence along the way. St12_PocketGameAction drives the game through st12_game_flg, but the
 * damage coroutine, not the press handler, advances that counter after a one-second pause, while
 * ChangeScreenLock is held. Winning sets st12_gameclear, which changes the game's text. St12_Clear
 * runs a timed faucet animation that ends by showing the key, and the door sets clear_flg so
 * BackBtnAction starts StageClear once the Clear text closes.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt12 : GameManager {

	bool intro_flg;

	// Gimmique
	public GameObject st12_game_title;
	public GameObject st12_game_main;
	public GameObject st12_game_clear;
	public GameObject st12_game_gameover;
	public GameObject[] st12_game_btn;
	public SpriteController[] st12_game_chara;
	public SpriteController st12_game_sign;
	public GameObject[] st12_game_effect;
	/// <summary>
	/// Game step: 0 on the title and 1 to 5 during play; the game over coroutine sets it back to 0.
	/// </summary>
	int st12_game_flg;

	/// <summary>
	/// Two objects that NGAction shows together for one second.
	/// </summary>
	public GameObject[] st12_input_error;


	public GameObject st12_fauset;
	public GameObject st12_up_fauset;
	public GameObject st12_up_dust;

	public GameObject st12_key;


	bool st12_gameclear;
	bool st12_fauset_flg;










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
		case "St12_Key":


			// 鍵を非表示
			st12_key.SetActive(false);

			// 鍵を獲得
			ItemGet(1,"st11_item_key",true);
			// イベント
			SerifuShow("St12_Key",0,"stage");

			break;

		case "St12_PocketGame":
			if(st12_gameclear){
				SerifuShow("St12_PocketClear_02",0,"stage");
			}else{
				SerifuShow("St12_PocketGame",0,"stage");
			}


			break;

		case "St12_Door":

			if(item.state.Contains("Item1")){
				// 鍵を消費
				ItemUse(1);
				UpscreenShow("TextUp","Upscreen");
				// 脱出
				SerifuShow("Clear",0,"stage");
				item.ItemUseLock(true);
				clear_flg = true;

			}else{
				UpscreenShow("TextUp","Upscreen");
				// ドアイベント
				SerifuShow("St12_Door",0,"stage");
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




	/// <summary>
	/// Runs for about six seconds in three two-second steps. Screen changes stay locked throughout,
	/// and item use, locked by St12_Clear, is released only at the end once the key is visible.
	/// </summary>
	IEnumerator St12_FausetAnimation(){
		ChangeScreenLock(true);

		st12_up_fauset.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2f);

		UpscreenChange("Cmn09_Bathtub");
		st12_fauset.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2f);

		st12_up_dust.SetActive(false);
		st12_fauset.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(2f);

		st12_key.SetActive(true);
		item.ItemUseLock(false);
		ChangeScreenLock(false);
		SerifuShow("St12_Dirt",0,"stage");
		st12_up_fauset.GetComponent<SpriteRenderer>().enabled = false;
	}




	public void St12_Clear(){
		AudioController.Play("water");
		item.ItemUseLock(true);
		StartCoroutine(St12_FausetAnimation());
	}


	public void St12_Ng(){
		SerifuShow("InputNg",0,"stage");
		StartCoroutine(NGAction());
	}


	IEnumerator NGAction(){
		item.ItemUseLock(true);
		ui.tool.bottom.btn_gimmic.SetActive(false);
		st12_input_error[0].SetActive(true);
		st12_input_error[1].SetActive(true);
		yield return new WaitForSeconds(1.0f);
		st12_input_error[0].SetActive(false);
		st12_input_error[1].SetActive(false);
		item.ItemUseLock(false);
		ui.tool.bottom.btn_gimmic.SetActive(true);
	}



	/// <summary>
	/// From the title the expected presses are 0 to start, then 1, 0, 1, 1, 0, and the last one
	/// wins. Any other press during play is a game over, while a wrong press on the title (flag 0)
	/// does nothing. Example: at flag 2, num 0 plays the damage step and the flag becomes 3 one
	/// second later; num 1 instead starts the game over.
	/// </summary>
	public void St12_PocketGameAction(int num){

		if(st12_game_flg == 0 && num == 0){
			st12_game_title.SetActive(false);
			st12_game_main.SetActive(true);
			st12_game_flg +=1;

		}else if(st12_game_flg == 1 && num == 1){
			st12_game_chara[0].ChangeNum(2);
			// The flag is not raised here; St12_GameDamage raises it when its wait ends.
			StartCoroutine(St12_GameDamage());
			st12_game_sign.ChangeNum(0);

		}else if(st12_game_flg == 2 && num == 0){
			st12_game_chara[0].ChangeNum(3);
			StartCoroutine(St12_GameDamage());
			st12_game_sign.ChangeNum(1);

		}else if(st12_game_flg == 3 && num == 1){
			st12_game_chara[0].ChangeNum(2);
			StartCoroutine(St12_GameDamage());
			st12_game_sign.ChangeNum(1);

		}else if(st12_game_flg == 4 && num == 1){
			st12_game_chara[0].ChangeNum(2);
			StartCoroutine(St12_GameDamage());
			st12_game_sign.ChangeNum(0);

		}else if(st12_game_flg == 5 && num == 0){
			st12_game_chara[0].ChangeNum(3);
			StartCoroutine(St12_GameClear());

		}else if(st12_game_flg != 0){
			StartCoroutine(St12_GameGameover());
		}


	}


	/// <summary>
	/// Hides both buttons and locks the screen for one second, then restores the buttons,
	/// characters and effect and advances st12_game_flg by one.
	/// </summary>
	IEnumerator St12_GameDamage(){
		ChangeScreenLock(true);
		st12_game_btn[0].SetActive(false);
		st12_game_btn[1].SetActive(false);
		st12_game_chara[1].ChangeNum(1);
		st12_game_effect[1].SetActive(true);
		yield return new WaitForSeconds(1f);
		ChangeScreenLock(false);
		st12_game_btn[0].SetActive(true);
		st12_game_btn[1].SetActive(true);
		st12_game_chara[0].ChangeNum(0);
		st12_game_chara[1].ChangeNum(0);
		st12_game_effect[1].SetActive(false);
		st12_game_flg +=1;
	}

	/// <summary>
	/// Leaves both buttons hidden and st12_game_flg at 5, so the game stays on the clear screen.
	/// </summary>
	IEnumerator St12_GameClear(){
		ChangeScreenLock(true);
		st12_game_btn[0].SetActive(false);
		st12_game_btn[1].SetActive(false);
		st12_game_chara[1].ChangeNum(1);
		st12_game_effect[1].SetActive(true);
		yield return new WaitForSeconds(1f);
		st12_game_main.SetActive(false);
		st12_game_clear.SetActive(true);
		SerifuShow("St12_PocketClear",0,"stage");
		ChangeScreenLock(false);
		st12_gameclear = true;
	}

	/// <summary>
	/// Shows the defeat for one second and the game over screen for three more. It then restores
	/// the buttons, characters and title and sets st12_game_flg back to 0, so the next 0 press
	/// restarts the game.
	/// </summary>
	IEnumerator St12_GameGameover(){
		ChangeScreenLock(true);
		st12_game_btn[0].SetActive(false);
		st12_game_btn[1].SetActive(false);
		st12_game_chara[0].ChangeNum(1);
		st12_game_chara[1].ChangeNum(2);
		st12_game_effect[0].SetActive(true);
		yield return new WaitForSeconds(1f);
		st12_game_main.SetActive(false);
		st12_game_gameover.SetActive(true);
		st12_game_effect[0].SetActive(false);
		yield return new WaitForSeconds(3f);

		st12_game_btn[0].SetActive(true);
		st12_game_btn[1].SetActive(true);
		st12_game_chara[0].ChangeNum(0);
		st12_game_chara[1].ChangeNum(0);

		st12_game_gameover.SetActive(false);
		st12_game_title.SetActive(true);
		st12_game_sign.ChangeNum(1);
		st12_game_flg = 0;

		ChangeScreenLock(false);
	}


	/// <summary>
	/// True turns the two game buttons' colliders off and false turns them back on; the buttons
	/// stay visible either way.
	/// </summary>
	public void PushLock(bool _lock){
		if(_lock){
			st12_game_btn[0].GetComponent<Collider>().enabled = false;
			st12_game_btn[1].GetComponent<Collider>().enabled = false;

		}else{
			st12_game_btn[0].GetComponent<Collider>().enabled = true;
			st12_game_btn[1].GetComponent<Collider>().enabled = true;
		}
	}


}
