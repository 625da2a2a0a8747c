/*
 * Runs one stage's event chain by stepping counters from the base class callbacks. Each BgAction
 * call advances show_event_01 toward 3 and later performs the finishing step, while each
 * BackBtnAction call checks the counters in turn and starts the next fade or scene coroutine.
 * show_event_01 and hospital_event_01 drive the snow and hospital scenes. st17_cloth_get carries
 * the car, clothes and second snow scene, and show_event_02 hands over to the final BgAction that
 * sets clear_flg, so the following BackBtnAction starts StageClear. The text input panel is
 * answered through st17_textclear and st17_textng.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt17 : GameManager
{
	/// <summary>
	/// Zero until the first BackBtnAction, which reveals the top toolbar that Start hid and sets
	/// this to 1 so it happens once.
	/// </summary>
	private byte intro_flg;
	/// <summary>
	/// Counts BgAction calls up to 3. The call that enters at 2 shows the snow text, and the next
	/// BackBtnAction at 3 moves it to 4 and starts St17_SnowEvent01.
	/// </summary>
	private int show_event_01;
	private int show_event_02;
	public GameObject snow;
	/// <summary>
	/// Hospital step: set to 1 when the snow fade starts, then successive BackBtnAction calls move
	/// it 1→2 (St17_HospitalEvent01), 2→3 (St17_HospitalEvent02) and 3→4 (unlock items, hide
	/// woman). At 4 none of its branches fire.
	/// </summary>
	private int hospital_event_01;
	public GameObject woman;
	public GameObject nurse_01;
	public SpriteController st17_suma;
	private bool st17_suma_tgl;
	public GameObject st17_text_input;
	/// <summary>
	/// 0 means the panel is closed and 1 means it is open, and back resets 1 to 0. 3 means it was
	/// answered through st17_textclear, after which car taps show the car screen instead.
	/// </summary>
	private int st17_text_input_flg;
	public GameObject st17_car;
	private bool st17_car_open_flg;
	/// <summary>
	/// Stays 0 until the car is opened. Back then makes it 1 and grants the clothes, BgAction on
	/// background 12 makes it 2, back makes it 3 (St17_HospitalEvent03), and back again makes it 4
	/// (St17_SnowEvent02).
	/// </summary>
	private int st17_cloth_get;
	private bool st17_key_get;
	private bool st17_key_use;
	public TweenPosition st17_hand;

	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp", "Upscreen");
		SerifuShow("Intro",0, "stage");
	}
	
	public override void Gimmic(string Name)
	{
		base.Gimmic(Name);
		switch (Name)
		{
			// Toggles the sprite between frame 1 and frame 0. BackBtnAction also resets it to
			// frame 0, so leaving the view never keeps frame 1.
			case "St17_Up_Suma":
				if (!st17_suma_tgl)
				{
					st17_suma_tgl = true;
					st17_suma.ChangeNum(1);
				}
				else
				{
					st17_suma_tgl = false;
					st17_suma.ChangeNum(0);
				}
				break;
			case "St17_Nurse_02":
				// The key goes into slot 2 only on the first tap; later taps show St17_Nurse_03
				// instead.
				if (!st17_key_get)
				{
					ItemGet(2,"st17_item_key");
					SerifuShow("St17_Nurse_01",0, "stage");
					st17_key_get = true;
				}
				else
				{
				UpscreenShow("TextUp", "Upscreen");
				SerifuShow("St17_Nurse_03",0, "stage");
				}
			break;
			case "St17_Car":
				// The first tap opens the text input and locks item use until back closes the
				// panel or it is answered.
				if (st17_text_input_flg == 0)
				{
					st17_text_input_flg = 1;
					st17_text_input.SetActive(true);
					item.ItemUseLock(true);
					UpscreenShow("TextUp", "Upscreen");
					SerifuShow("St17_CarFound",0, "stage");
				}
				else
				{
				UpscreenShow("St17_HesCar", "Upscreen");
				SerifuShow("St17_Car",0, "stage");
				}
				break;
			case "St17_Up_Car":
				// Item2 is the key from the nurse. Using it sets st17_car_open_flg so the next
				// BackBtnAction hands over the clothes, and st17_key_use selects the reopening
				// text afterwards.
				if (item.state.Contains("Item2"))
				{
					ItemUse(2);
					SerifuShow("St17_Car_Open",0, "stage");
					st17_car_open_flg = true;
					st17_key_use = true;
				}
				else if (st17_key_use)
				{
					SerifuShow("St17_Car_Open_02",0, "stage");
				}
				else
				{
					SerifuShow("St17_Up_Car",0, "stage");
				}
				break;
		}
	}

	public override void TextAction(string eve)
	{
		base.TextAction(eve);
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();
		if (intro_flg == 0)
		{
			ui.tool.top.obj.SetActive(true);
			intro_flg = 1;
		}
		if (clear_flg)
		{
			StartCoroutine(StageClear());
		}
		// These checks are chained with else, so at most one hospital step fires per press. On the
		// press that starts the snow fade, hospital_event_01 only becomes 1, and
		// St17_HospitalEvent01 waits for the next press.
		if (show_event_01 == 3)
		{
			show_event_01++;
			hospital_event_01++;
			StartCoroutine(St17_SnowEvent01());
		}
		else if (hospital_event_01 == 1)
		{
			hospital_event_01++;
			StartCoroutine(St17_HospitalEvent01());
		}
		else if (hospital_event_01 == 2)
		{
			hospital_event_01++;
			StartCoroutine(St17_HospitalEvent02());
		}
		else if (hospital_event_01 == 3)
		{
			hospital_event_01++;
			item.ItemUseLock(false);
			woman.SetActive(false);
		}
		if (st17_suma_tgl)
		{
			st17_suma_tgl = false;
			st17_suma.ChangeNum(0);
		}
		if (st17_text_input_flg == 1)
		{
			item.ItemUseLock(false);
			st17_text_input_flg = 0;
			st17_text_input.SetActive(false);
		}
		// This runs before the st17_cloth_get checks, so on this press the counter only reaches 1.
		// The next step waits for BgAction with background 12.
		if (st17_car_open_flg)
		{
			st17_car_open_flg = false;
			st17_cloth_get++;
			UpscreenClose();
			ItemGet(3,"st17_item_clothes");
		}
		if (st17_cloth_get == 2)
		{
			st17_cloth_get++;
			nurse_01.SetActive(false);
			woman.SetActive(false);
			StartCoroutine(St17_HospitalEvent03());
		}
		else if (st17_cloth_get == 3)
		{
			st17_cloth_get++;
			ChangeScreenLock(true);
			StartCoroutine(St17_SnowEvent02());
		}
	}
	
	public override void BgAction(int num)
	{
		base.BgAction(num);
		// The old value is tested before incrementing, so the text appears on the third call:
		// entries 0 and 1 only count, and entry 2 shows the text and leaves the counter at 3.
		if (show_event_01 == 2)
		{
			UpscreenShow("TextUp", "Upscreen");
			SerifuShow("St17_SnowEvent", 0, "stage");
		}
		if (show_event_01 < 3)
		{
			show_event_01++;
		}
		if (st17_cloth_get == 1 && num == 12)
		{
			st17_cloth_get++;
			nurse_01.SetActive(true);
			woman.SetActive(true);
			UpscreenShow("TextUp", "Upscreen");
			SerifuShow("St17_HospitalEvent_04",0, "stage");
		}
		// show_event_02 becomes 1 only at the end of St17_SnowEvent02, so this finishing step
		// fires on the first BgAction after that scene.
		if (show_event_02 == 1)
		{
			show_event_02++;
			PreStagewarp("Screen_11");
			item.ItemUseLock(true);
			clear_flg = true;
			UpscreenShow("TextUp", "Upscreen");
			SerifuShow("Clear",0, "stage");
		}
	}
	/// <summary>
	/// Fades out, switches to Screen_12 behind the faded screen and fades back in. Item use stays
	/// locked until hospital_event_01 reaches 4.
	/// </summary>
	IEnumerator St17_SnowEvent01()
	{
		ChangeScreenLock(true);
		yield return StartCoroutine(fade.UIFadeOut(2.5f));
		snow.SetActive(false);
		PreStagewarp("Screen_12");
		ItemGet(1,"st17_item_suma",false);
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(fade.UIFadeIn(1.5f));
		fade.UIFadeOff();
		ChangeScreenLock(false);
		item.ItemUseLock(true);
		UpscreenShow("TextUp", "Upscreen");
		SerifuShow("St17_HospitalEvent_01",0, "stage");
	}
	IEnumerator St17_HospitalEvent01()
	{
		ChangeScreenLock(true);
		nurse_01.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		UpscreenShow("TextUp", "Upscreen");
		SerifuShow("St17_HospitalEvent_02",0, "stage");
		ChangeScreenLock(false);
	}
	IEnumerator St17_HospitalEvent02()
	{
		woman.SetActive(false);
		ChangeScreenLock(true);
		yield return StartCoroutine(fade.UIFadeOut(2.5f));
		PreStagewarp("Screen_14");
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(fade.UIFadeIn(1.5f));
		fade.UIFadeOff();
		ChangeScreenLock(false);
		woman.SetActive(true);
		UpscreenShow("TextUp", "Upscreen");
		SerifuShow("St17_HospitalEvent_03",0, "stage");
	}
	IEnumerator St17_HospitalEvent03()
	{
		ChangeScreenLock(true);
		yield return new WaitForSeconds(2.0f);
		UpscreenShow("St17_Hand", "Upscreen");
		yield return new WaitForSeconds(1.0f);
		st17_hand.PlayForward();
		yield return new WaitForSeconds(1.0f);
		ui.tool.bottom.obj.SetActive(true);
		SerifuShow("St17_HospitalEvent_05",0, "stage");
	}
	/// <summary>
	/// Runs when the text input is answered correctly. Setting the flag to 3 stops BackBtnAction
	/// from treating the panel as open and routes later car taps to the else branch of St17_Car.
	/// </summary>
	public void st17_textclear()
	{
		item.ItemUseLock(false);
		st17_text_input.SetActive(false);
		st17_text_input_flg = 3;
		UpscreenClose();
		UpscreenShow("St17_HesCar", "Upscreen");
		SerifuShow("St17_Car",0, "stage");
	}

	public void st17_textng()
	{
	    StartCoroutine(st17textngaction());
	}

	/// <summary>
	/// Hides the gimmick button for one second while the failure text shows, then shows the prompt
	/// again. Item use stays locked because the panel is still open.
	/// </summary>
	IEnumerator st17textngaction()
	{
        item.ItemUseLock(true);
	    SerifuShow("St17_TextNg",0, "stage");
		ui.tool.bottom.btn_gimmic.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		SerifuShow("St17_CarFound",0, "stage");
		ui.tool.bottom.btn_gimmic.SetActive(true);

	}

	/// <summary>
	/// Uses items 1 and 3, the slots filled by st17_item_suma and st17_item_clothes, during the
	/// fade. The scene's end raises show_event_02 to 1 for the finishing BgAction.
	/// </summary>
	IEnumerator St17_SnowEvent02()
	{
		ChangeScreenLock(true);
		yield return StartCoroutine(fade.UIFadeOut(2.5f));
		snow.SetActive(false);
		snow.SetActive(true);
		PreStagewarp("Screen_09");
		ItemUse(1);
		ItemUse(3);
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(fade.UIFadeIn(1.5f));
		fade.UIFadeOff();
		ChangeScreenLock(false);
		UpscreenShow("TextUp", "Upscreen");
		SerifuShow("St17_SnowEvent_02",0, "stage");
		show_event_02++;
	}
}
