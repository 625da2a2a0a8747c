/*
 * Runs a two-marker grid puzzle. Each tap on a St19_Pos_ touch point moves marker 1 to that cell,
 * and marker 2 copies the same move when its own path allows it. Cells are numbered in rows of
 * five, so a step of ±1 is sideways and ±5 is vertical. St19Cat01_Move shows only the touch points
 * next to marker 1, St19Cat02_Move shifts marker 2 by 0.32 units, and MarkPointCheck starts
 * MarkClear when both markers rest on the target point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt19 : GameManager
{
	private byte intro_flg;
	public GameObject st19_mark_01;
	public GameObject st19_mark_02;
	public Vector3[] st19_mark_01_pos;
	public GameObject[] st19_touch_01;
	/// <summary>
	/// Cell indices of marker 1 and marker 2. St19Cat02_Move derives every move from these values,
	/// so they must match the markers' starting positions.
	/// </summary>
	private int st19_cat_01 = 0;
	private int st19_cat_02 = 1;
	public SpriteController st19_picture;
	public TweenAlpha st19_up_picture;
	private int now_pos;
	public GameObject st19_erika;
	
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
			case "St02_Bar":
				ItemGet(1,"st02_item_bar");
				SerifuShow("St02_Bar",0, "stage");
				break;
			case "St19_Picture":
				SerifuShow("St19_Picture",0, "stage");
				break;
		}
		if (Name.Contains("St19_Pos_"))
		{
			int num;
			// A suffix that does not parse leaves num at 0, which is treated as a tap on cell 0.
			int.TryParse(Name.Replace("St19_Pos_",""),out num);
			St19Cat01_Move(num);
			AudioController.Play("tenkey");
		}
	}

	public override void TextAction(string eve)
	{
		base.TextAction(eve);
		switch (eve)
		{
			// Text events shown during the picture dialogue switch st19_erika on and off.
			case "picture_start":
			st19_erika.SetActive(true);
			break;
			case "picture_end":
			st19_erika.SetActive(false);
			break;
		}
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
	}
	
	public override void BgAction(int num)
	{
		base.BgAction(num);
	}
	
	/// <summary>
	/// Each case enables the touch points reachable from the new cell, which limits marker 1 to the
	/// allowed path. A number with no case leaves every touch point hidden and the marker where it
	/// was.
	/// </summary>
	private void St19Cat01_Move(int num)
	{
		for (int i = 0; i < st19_touch_01.Length; i++)
		{
			st19_touch_01[i].SetActive(false);
		}
		switch (num)
		{
			case 0:
			st19_touch_01[1].SetActive(true);
			st19_mark_01.transform.localPosition = st19_mark_01_pos[0];
			break;
			case 1:
            st19_touch_01[0].SetActive(true);
			st19_touch_01[2].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[1];
			break;
			case 2:
			st19_touch_01[1].SetActive(true);
			st19_touch_01[3].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[2];
			break;
			case 7:
			st19_touch_01[2].SetActive(true);
			st19_touch_01[4].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[3];
			break;
			case 8:
			st19_touch_01[3].SetActive(true);
			st19_touch_01[5].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[4];
			break;
			case 13:
			st19_touch_01[4].SetActive(true);
			st19_touch_01[6].SetActive(true);
			st19_touch_01[8].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[5];
			break;
			case 14:
			st19_touch_01[5].SetActive(true);
            st19_touch_01[7].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[6];
			break;
			case 18:
            st19_touch_01[5].SetActive(true);
            st19_touch_01[9].SetActive(true);
			st19_touch_01[7].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[8]; 
			break;
			case 19:
            st19_touch_01[6].SetActive(true);
			st19_touch_01[8].SetActive(true);
            st19_mark_01.transform.localPosition = st19_mark_01_pos[7];
			break;
			case 23:
			st19_touch_01[8].SetActive(true);
			st19_mark_01.transform.localPosition = st19_mark_01_pos[9];
			break;
		}
		St19Cat02_Move(num);
	}

    private void St19Cat02_Move(int num)
    {
        // Marker 2 moves by the same step as marker 1. For example, moving marker 1 from 7 to 8
        // gives step = 1, which carries marker 2 from 6 to 7.
        var step = num - st19_cat_01;
        var next = st19_cat_02 + step;
        st19_cat_01 = num;
        // next must be a cell on marker 2's path, or marker 2 stays put. st19_cat_01 has already
        // been updated either way.
        if (next == 1 || next == 2 || next == 6 || next == 7 || next == 11 || next == 12 || next == 17 || next == 18 || next == 23)
        {
	        // Each case lists the cells reachable from marker 2's current cell, and setting step
	        // to zero blocks the move. For example, at 7 a step of -5 gives next 2, which case 7
	        // rejects, so marker 2 stays at 7.
	        switch (st19_cat_02)
	        {
				case 1:
				if (next != 2)
				{
					step = 0;
				}
				break;
				case 2:
				if (next != 7)
				{
					step = 0;
				}
				break;
				case 6:
				if (next != 7 && next != 11)
				{
					step = 0;
				}
				break;
				case 7:
				if (next != 6)
				{
					step = 0;
				}
				break;
				case 11:
				if (next != 6 && next != 12)
				{
					step = 0;
				}
				break;
				case 12:
				if (next != 11 && next != 17)
				{
					step = 0;
				}
				break;
				case 17:
				if (next != 12 && next != 18)
				{
					step = 0;
				}
				break;
				case 18:
				if (next != 17 && next != 23)
				{
					step = 0;
				}
				break;
				case 23:
				if (next != 18)
				{
					step = 0;
				}
				break;
			}
			// Only steps of ±1 and ±5 move marker 2, even when next is on its path.
			if (step == 1)
			{
				Vector3 pos = st19_mark_02.transform.localPosition;
				st19_mark_02.transform.localPosition = new Vector3(pos.x + 0.32f, pos.y, pos.z);
				st19_cat_02 = next;
			}
			else if (step == -1)
			{
				Vector3 pos = st19_mark_02.transform.localPosition;
				st19_mark_02.transform.localPosition = new Vector3(pos.x - 0.32f, pos.y, pos.z);
				st19_cat_02 = next;
			}
			else if (step == 5)
			{
				Vector3 pos = st19_mark_02.transform.localPosition;
				st19_mark_02.transform.localPosition = new Vector3(pos.x, pos.y + 0.32f, pos.z);
				st19_cat_02 = next;
			}
			else if (step == -5)
			{
				Vector3 pos = st19_mark_02.transform.localPosition;
				st19_mark_02.transform.localPosition = new Vector3(pos.x, pos.y - 0.32f, pos.z);
				st19_cat_02 = next;
			}
		}
		MarkPointCheck();
	}

	private void MarkPointCheck()
	{
		Vector3 pos_01 = st19_mark_01.transform.localPosition;
		Vector3 pos_02 = st19_mark_02.transform.localPosition;
		// Allows a tolerance of 0.001 around (0.32, 0.04), because marker 2's position comes from
		// repeated float additions and need not equal the target exactly.
		if (pos_01.x >= 0.319 && pos_01.x <= 0.321 && pos_01.y >= 0.039 && pos_01.y <= 0.041
			 && pos_02.x >= 0.319 && pos_02.x <= 0.321 && pos_02.y >= 0.039 && pos_02.y <= 0.041)
		{
			StartCoroutine(MarkClear());
		}
	}

	/// <summary>
	/// Hides all touch points first so no further moves run during the one-second lock. clear_flg
	/// then lets the next BackBtnAction call StageClear.
	/// </summary>
	private IEnumerator MarkClear()
	{
		for (int i = 0; i < st19_touch_01.Length; i++)
		{
			st19_touch_01[i].SetActive(false);
		}
		st19_picture.ChangeNum(1);
		ChangeScreenLock(true);
		st19_up_picture.PlayForward();
		yield return new WaitForSeconds(1.0f);
		ChangeScreenLock(false);
		clear_flg = true;
		item.ItemUseLock(true);
		SerifuShow("Clear",0, "stage");
	}
}
