/*
 * Shows up-screen panels by moving a named child of the UpScreen object to this object's position,
 * and hides them by moving them back to their recorded start positions. Show pushes names onto
 * multi_up and counts them in state. Back returns to prev_up and pops the top, Change replaces the
 * top entry, and Close hides and removes every entry. InitSetting must run first because it
 * creates the lists and records each child's position.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 上画面のシーンを管理するクラス
/// </summary>
public class UpscreenManager : MonoBehaviour
{
	public void InitSetting()
	{
		this.obj = new List<GameObject>();

		this.pos = new List<Vector3>();

		this.multi_up = new List<string>();

		// SetUpscreen fills the new lists, so it has to come after they are created.
		SetUpscreen();

		this.state = 0;

		this.max = 4;

		this.now_up = string.Empty;

		this.tween = gameObject.GetComponent<TweenPosition>();
	}

	public void Show(string UpScreenName)
	{
		// The first Show has no previous panel, so prev_up is set to the shown name.
		if(this.state == 0)
		{
			this.now_up = UpScreenName;
			this.prev_up = UpScreenName;

			GimmicShow(UpScreenName);
		}
		else
		{
			GimmicHide(this.now_up);
			GimmicShow(UpScreenName);

			this.prev_up = this.now_up;
			this.now_up = UpScreenName;
		}

		this.multi_up.Add(UpScreenName);
		this.state++;
	}

	public void Back()
	{
		// count is the top index. For example, with [A, B, C] showing C, Back shows B, sets
		// prev_up to A and leaves [A, B].
		int count = this.multi_up.Count - 1;

		GimmicHide(this.now_up);
		GimmicShow(this.prev_up);

		this.now_up = this.prev_up;

		if(this.multi_up.Count > 2)
		{
			this.prev_up = this.multi_up[count - 2];
		}
		else if(this.multi_up.Count > 1)
		{
			this.prev_up = this.multi_up[count - 1];
		}
		else
		{
			this.prev_up = string.Empty;
		}

		this.multi_up.RemoveAt(count);
		this.state--;
	}

	public void Change(string change)
	{
		int count = this.multi_up.Count - 1;

		Debug.Log(this.now_up);

		GimmicHide(this.now_up);

		this.now_up = change;

		// Overwrites the top stack entry so that a later Back or Close hides the new panel instead
		// of the old one.
		this.multi_up[count] = this.now_up;

		GimmicShow(this.now_up);
	}

	public void Close()
	{
		// Walks from the end so that RemoveAt does not shift indexes still to be visited.
		for(int count = this.multi_up.Count - 1; count > -1; count--)
		{
			GimmicHide(this.multi_up[count]);
			this.multi_up.RemoveAt(count);
		}

		this.now_up = string.Empty;
		this.prev_up = string.Empty;
		this.state = 0;
	}



	/// <summary>
	/// 上画面を展開するためにオブジェクトを位置を取得する処理
	/// </summary>
	private void SetUpscreen()
	{
		GameObject up = GameObject.Find("UpScreen");
		// obj and pos are filled in the same order, so index n in each refers to the same panel.
		// The stored world positions are what GimmicHide restores.
		List<Transform> up_children = up.transform.GetChildrenWithoutGrandchildren<Transform>();

		for(int count2 = 0; count2 < up.transform.childCount; count2++)
		{
			this.obj.Add(up_children[count2].gameObject);
			this.pos.Add(up_children[count2].position);
		}
	}
	private void GimmicShow(string name)
	{
		// This object's local x and y are used as world coordinates for the panel, which keeps its
		// own z.
		float px = gameObject.transform.localPosition.x;
		float py = gameObject.transform.localPosition.y;

		for(int count = 0; count < this.obj.Count; count++)
		{
			// Panels are matched by GameObject name and only the first match moves; an unknown
			// name does nothing.
			if(name == this.obj[count].name)
			{
				this.obj[count].transform.position = new Vector3(px, py, this.obj[count].transform.position.z);
				break;
			}
		}
	}

	private void GimmicHide(string name)
	{
		for(int count = 0; count < this.obj.Count; count++)
		{
			if(name == this.obj[count].name)
			{
				this.obj[count].transform.position = this.pos[count];
				break;
			}
		}
	}



	/// <summary>
	/// Tweenコンポーネント
	/// </summary>
	public TweenPosition tween { get; private set; }

	/// <summary>
	/// 上画面にあるオブジェクトを取得するリスト
	/// </summary>
	public List<GameObject> obj { get; private set; }

	/// <summary>
	/// 上画面にあるオブジェクトの初期位置
	/// </summary>
	public List<Vector3> pos { get; private set; }



	/// <summary>
	/// アクティブになっているUIの名前
	/// </summary>
	public string now_up { get; private set; }

	/// <summary>
	/// アクティブになっているUIの名前
	/// </summary>
	public string prev_up { get; private set; }

	/// <summary>
	/// アクティブになっているUIの数
	/// </summary>
	public int state { get; private set; }

	/// <summary>
	/// アクティブになっている上画面の最大個数
	/// </summary>
	public int max { get; set; }

	/// <summary>
	/// 上画面で重複しているものの名前を保存しておく
	/// </summary>
	public List<string> multi_up { get; set; }
}
