/*
 * Runs a cooking puzzle whose progress lives mostly in st18_pot_flg. The player collects items by
 * tapping the scene, then adds the potato and the bottle to the pot while setting the heater
 * through PreSt18_Fire_Max and PreSt18_Fire_Min. Next the player fills the dish, loads the oven,
 * sets its timer with St18_CountUp and starts it with PreSt18_Oven_On. Each step checks item.state
 * for the slot it needs and consumes that item with ItemUse. Only an oven setting of exactly 20
 * sets clear_flg, which lets the next BackBtnAction start StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt18 : GameManager
{
	private byte intro_flg;
	public GameObject st18_bottle;
	public GameObject st18_dish;
	public GameObject st18_hint;
	private bool hint_tgl;
	public SpriteController st18_up_hint;
	public GameObject[] st18_potato;
	/// <summary>
	/// Pot stage: 0 is empty, 2 is heated without potato, 3 is potato without heat, 4 is potato and
	/// heat in either order, 5 is bottle added and 6 is heat lowered.
	/// </summary>
	private int st18_pot_flg;
	public GameObject[] st18_pot;
	public GameObject[] st18_up_pot;
	public GameObject[] st18_ih_btn;
	public GameObject[] st18_oven_btn;
	/// <summary>
	/// Oven setting in steps of 5, from 0 to 95, wrapping back to 0.
	/// </summary>
	private int oven_cnt;
	public SpriteController[] st18_oven_num;
	public GameObject st18_oven_in;
	public GameObject st18_oven_touch;
	public GameObject[] st18_oven;
	public GameObject st18_knife;
	/// <summary>
	/// True while the filled dish sits in the oven; St18_Oven_On does nothing while it is false.
	/// </summary>
	private bool oven_in;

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
			case "St18_Knife":
				ItemGet(5,"st04_item_knife");
				SerifuShow("St18_Knife",0, "stage");
				st18_knife.SetActive(false);
				break;
			case "St18_Bottle":
				st18_bottle.SetActive(false);
				ItemGet(1,"st18_item_bottle");
				SerifuShow("St18_Bottle",0, "stage");
				break;
			case "St18_Dish":
				st18_dish.SetActive(false);
				ItemGet(2,"st18_item_dish");
				SerifuShow("St18_Dish",0, "stage");
				break;
			case "St18_Hint":
				st18_hint.SetActive(false);
				ItemGet(6,"st18_item_hint");
				SerifuShow("St18_Hint",0, "stage");
				break;
			case "St18_Up_Hint":
				if (!hint_tgl)
				{
					hint_tgl = true;
					st18_up_hint.ChangeNum(1);
				}
				else
				{
					hint_tgl = false;
					st18_up_hint.ChangeNum(0);
				}
				break;
			case "St18_Sink":
				SerifuShow("St18_Sink",0, "stage");
			break;
			case "St18_PotatoSet":
				SerifuShow("St18_PotatoSet",0, "stage");
				st18_potato[0].SetActive(false);
				st18_potato[1].SetActive(true);
			break;
			// Both potato steps need the knife in slot 5. The second step consumes the knife and
			// gives the potato as item 3.
			case "St18_Potato_01":
				if (item.state.Contains("Item5"))
				{
					st18_potato[1].SetActive(false);
					st18_potato[2].SetActive(true);
				}
				else
				{
					SerifuShow("St18_Dont_Knife",0, "stage");
				}
			break;
			case "St18_Potato_02":
				if (item.state.Contains("Item5"))
				{
					UpscreenClose();
					ItemUse(5);
                    ItemGet(3, "st18_item_potato");
					SerifuShow("St18_Potato",0, "stage");
					st18_potato[2].SetActive(false);
				}
				else
				{
					SerifuShow("St18_Dont_Knife",0, "stage");
				}
			break;
			case "St18_IH":
				SerifuShow("St18_IH",0, "stage");
			break;
			case "St18_Oven":
				SerifuShow("St18_Oven",0, "stage");
			break;
			case "St18_Pot":
				SerifuShow("St18_Pot",0, "stage");
			break;
			// Adding the potato before heating moves the stage to 3 and shows up_pot[2], and
			// St18_Fire_Max later turns 3 into 4. Up_Pot_02 handles the other order, potato after
			// heat (2 to 4), so both paths end with up_pot[3] shown.
			case "St18_Up_Pot_01":
				if (item.state.Contains("Item3"))
				{
					ItemUse(3);
					SerifuShow("St18_Up_Pot_01a",0, "stage");
					st18_pot_flg = 3;
					st18_up_pot[0].GetComponent<Collider>().enabled = false;
					st18_up_pot[2].SetActive(true);
				}
				else
				{
					SerifuShow("St18_Up_Pot_01",0, "stage");
				}
			break;
			case "St18_Up_Pot_02":
				if (item.state.Contains("Item3"))
				{
					ItemUse(3);
					SerifuShow("St18_Up_Pot_02a",0, "stage");
					st18_pot_flg = 4;
					st18_up_pot[1].SetActive(false);
					st18_up_pot[3].SetActive(true);
				}
				else
				{
					SerifuShow("St18_Up_Pot_02",0, "stage");
				}
			break;
			case "St18_Up_Pot_03":
				SerifuShow("St18_Up_Pot_03",0, "stage");
			break;
			case "St18_Up_Pot_04":
				// Adding the bottle at this point sets stage 5, the only stage St18_Fire_Min
				// accepts.
				if (item.state.Contains("Item1"))
				{
					ItemUse(1);
					SerifuShow("St18_Up_Pot_04a",0, "stage");
					st18_pot_flg = 5;
					st18_up_pot[3].SetActive(false);
					st18_up_pot[4].SetActive(true);
					st18_pot[0].SetActive(false);
					st18_pot[1].SetActive(true);
				}
				else
				{
					SerifuShow("St18_Up_Pot_04",0, "stage");
				}
			break;
			case "St18_Up_Pot_05":
				SerifuShow("St18_Up_Pot_05",0, "stage");
			break;
			// Swaps the dish for item 4 and enables the oven touch point that St18_Oven_Touch
			// needs.
			case "St18_Up_Pot_06":
				if (item.state.Contains("Item2"))
				{
					ItemUse(2);
					ItemGet(4,"st18_item_white",false);
					UpscreenChange("st18_item_white");
					SerifuShow("St18_White",0, "stage");
					st18_oven_touch.SetActive(true);
				}
				else
				{
					SerifuShow("St18_Up_Pot_06",0, "stage");
				}
			break;
			// Without item 4 the tap does nothing, so the oven can only be loaded after Up_Pot_06.
			case "St18_Oven_Touch":
				if (item.state.Contains("Item4"))
				{
					ItemUse(4);
					oven_in = true;
					st18_oven_touch.SetActive(false);
					st18_oven[0].SetActive(true);
					st18_oven_in.SetActive(true);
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
		// Resets the hint view to frame 0 whenever the player backs out.
		if (hint_tgl)
		{
			hint_tgl = false;
			st18_up_hint.ChangeNum(0);
		}
	}
	
	public override void BgAction(int num)
	{
		base.BgAction(num);
	}
	
	public void PreSt18_Fire_Min()
	{
		StartCoroutine(St18_Fire_Min());
	}
	public void PreSt18_Fire_Max()
	{
		StartCoroutine(St18_Fire_Max());
	}
	/// <summary>
	/// Shows the pressed button's sprite at once, then waits one second under a screen lock before
	/// either advancing or restoring the sprites. The wait and the unlock apply on both branches.
	/// </summary>
	public IEnumerator St18_Fire_Min()
	{
		st18_ih_btn[0].GetComponent<SpriteRenderer>().enabled = true;
		st18_ih_btn[1].GetComponent<SpriteRenderer>().enabled = false;
		ChangeScreenLock(true);
		yield return new WaitForSeconds(1.0f);
		// Lowering the heat is accepted only at stage 5. It also disables both heater colliders,
		// so the pot can no longer change.
		if (st18_pot_flg == 5)
		{
			st18_pot_flg = 6;
			st18_up_pot[4].SetActive(false);
			st18_up_pot[5].SetActive(true);
			st18_pot[0].SetActive(true);
			st18_pot[1].SetActive(false);
			UpscreenChange("St18_Pot");
			SerifuShow("St18_Up_Pot_05b",0, "stage");
			st18_ih_btn[0].GetComponent<Collider>().enabled = false;
			st18_ih_btn[1].GetComponent<Collider>().enabled = false;
		}
		else
		{
			st18_ih_btn[0].GetComponent<SpriteRenderer>().enabled = false;
			st18_ih_btn[1].GetComponent<SpriteRenderer>().enabled = true;
			SerifuShow("St18_FireMiss",0, "stage");
		}
		ChangeScreenLock(false);
	}
	public IEnumerator St18_Fire_Max()
	{
		st18_ih_btn[0].GetComponent<SpriteRenderer>().enabled = false;
		st18_ih_btn[1].GetComponent<SpriteRenderer>().enabled = true;
		ChangeScreenLock(true);
		yield return new WaitForSeconds(1.0f);
		// Raising the heat works at stage 0 (to 2) or stage 3 (to 4). Any other stage counts as a
		// miss and restores the low-heat sprite.
		if (st18_pot_flg == 0)
		{
			st18_pot_flg = 2;
			st18_up_pot[0].GetComponent<Collider>().enabled = false;
			st18_up_pot[1].SetActive(true);
			UpscreenChange("St18_Pot");
			SerifuShow("St18_Up_Pot_01b",0, "stage");
		}
		else if (st18_pot_flg == 3)
		{
			st18_pot_flg = 4;
			st18_up_pot[2].SetActive(false);
			st18_up_pot[3].SetActive(true);
			UpscreenChange("St18_Pot");
			SerifuShow("St18_Up_Pot_01b",0, "stage");
		}
		else
		{
			st18_ih_btn[0].GetComponent<SpriteRenderer>().enabled = true;
			st18_ih_btn[1].GetComponent<SpriteRenderer>().enabled = false;
			SerifuShow("St18_FireMiss",0, "stage");
		}
		ChangeScreenLock(false);
	}

	/// <summary>
	/// Each call adds 5 and wraps 95 back to 0, then splits the value into two digits for the
	/// display. For example, 35 gives 35/10%10 = 3 and 35%10 = 5, and after 95 the display shows 0
	/// and 0.
	/// </summary>
	public void St18_CountUp()
	{
		if (oven_cnt == 95)
		{
			oven_cnt = 0;
		}
		else
		{
			oven_cnt = oven_cnt + 5;
		}
		int oven_cntHigh = oven_cnt / 10 % 10;
		int oven_cntLow = oven_cnt / 1 % 10;
		st18_oven_num[0].ChangeNum(oven_cntHigh);
		st18_oven_num[1].ChangeNum(oven_cntLow);
	}

	public void PreSt18_Oven_On()
	{
		StartCoroutine(St18_Oven_On());
	}
	/// <summary>
	/// The three branches cover every value. Below 20 the screen unlocks and the dish stays in the
	/// oven for another try. Above 20 the oven empties and the dish returns as item 2, so item 4
	/// must be made again through Up_Pot_06. Exactly 20 empties the oven, locks items and sets
	/// clear_flg.
	/// </summary>
	IEnumerator St18_Oven_On()
	{
		if (oven_in)
		{
			UpscreenBack(false);
			ChangeScreenLock(true);
			yield return new WaitForSeconds(1.0f);
			if (oven_cnt < 20)
			{
				ChangeScreenLock(false);
				KitchenOvens(3);
				SerifuShow("St18_Oven_Error_01",0, "stage");
			}
			else if (oven_cnt > 20)
			{
				KitchenOvens(3);
				oven_in = false;
				st18_oven[0].SetActive(false);
				st18_oven[2].SetActive(true);
				st18_oven_in.SetActive(false);
				yield return new WaitForSeconds(1.0f);
				ChangeScreenLock(false);
				st18_oven[2].SetActive(false);
				ItemGet(2,"st18_item_dish",false);
				SerifuShow("St18_Oven_Error_02",0, "stage");
			}
			else if (oven_cnt == 20)
			{
				KitchenOvens(3);
				oven_in = false;
				st18_oven[0].SetActive(false);
				st18_oven[1].SetActive(true);
				st18_oven_in.SetActive(false);
				yield return new WaitForSeconds(1.0f);
				ChangeScreenLock(false);
				item.ItemUseLock(true);
				clear_flg = true;
				st18_oven[1].SetActive(false);
				UpscreenClose();
				ItemGet(5,"st18_item_gratin");
				SerifuShow("Clear",0, "stage");
			}
		}
	}
}
