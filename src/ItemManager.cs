/*
 * Keeps acquired items in the slot sprites set in the inspector. ItemEnable puts a new item into
 * the first slot whose sprite is hidden, records the item number for that slot in box_state, and
 * resizes the sprite. SingleItemSelect moves a tapped slot through three stages: selected for use,
 * the up view, then deselected. At each stage it writes a string such as "Item3_use" into state
 * for other code to read, while pre_state holds the 1-based number of the slot last touched.
 * ItemDisable hides every slot holding a given item number, and ItemSelectReset and ItemUseLock
 * loop over four slots.
 */
using UnityEngine;

/// <summary>
/// アイテムマネージャクラス
/// </summary>
public class ItemManager : MonoBehaviour
{
	/// <summary>アイテムの個数</summary>
	int item_cnt = 0;

	/// <summary>アイテムスプライトのリスト</summary>
	System.Collections.Generic.List<string> item_sprt = new System.Collections.Generic.List<string>();

	/// <summary>使用したアイテムかどうか</summary>
	int[] box_state = new int[4];



	#region アイテムの変数
	/// <summary>状態取得用</summary>
	public string state { get; set; }

	/// <summary>前の状態</summary>
	public int pre_state { get; set; }



	/// <summary>アイテムのボタンオブジェクト</summary>
	[SerializeField]
	GameObject[] use_item;

	/// <summary>アイテムを選択しているかどうか状態</summary>
	[SerializeField]
	GameObject[] use_focus;
	#endregion



	#region 初期処理
	/// <summary>
	/// 初期設定
	/// </summary>
	public void InitSetting()
	{
		// pre_state 0 means no slot is selected, because slot numbers stored in pre_state start at
		// 1.
		this.state = string.Empty;
		this.pre_state = 0;

		ActiveFalse();
	}
	#endregion



	#region アイテムデータを受け取る処理
	/// <summary>
	/// アイテムを取得したときにアイテムの個数を増やし、アイテムスプライトのリストに追加する
	/// </summary>
	/// <param name="num"></param>
	/// <param name="name"></param>
	public void ItemEnable(int num, string name)
	{
		// リストに追加
		this.item_sprt.Add(name);

		// アイテムの個数を増やす
		this.item_cnt++;

		// Clears every focus frame first so that only the slot about to be filled ends up showing
		// tool_item_on; this also empties state.
		ItemSelectReset();

		for(int count = 0; count < this.use_item.Length; count++)
		{
			UISprite sprt = this.use_item[count].GetComponent<UISprite>();
			UISprite focus = this.use_focus[count].GetComponent<UISprite>();

			// A hidden sprite marks a free slot, and the first one found takes the item, so slots
			// fill in index order.
			if(sprt.enabled == false && count < this.use_item.Length)
			{
				sprt.enabled = true;
				sprt.spriteName = name;
				focus.spriteName = "tool_item_on";

				// The new item becomes the selected slot, stored 1-based: filling index 0 sets
				// pre_state to 1.
				this.pre_state = count + 1;

				// box_state maps a slot index to the item number passed in; ItemDisable searches
				// it and SingleItemSelect builds its state strings from it.
				this.box_state[count] = num;

				ItemResize(sprt);

				break;
			}
		}
	}

	/// <summary>
	/// アイテムを使用したときにアイテムの個数を減らす
	/// </summary>
	/// <param name="num"></param>
	public void ItemDisable(int num)
	{
		// The loop does not stop at the first match. Every slot holding num is hidden, its focus
		// frame is set off, and the selection is cleared.
		for(int count = 0; count < this.box_state.Length; count++)
		{
			if(this.box_state[count] == num)
			{
				UISprite sprt = this.use_item[count].GetComponent<UISprite>();
				UISprite focus = this.use_focus[count].GetComponent<UISprite>();
				sprt.enabled = false;
				focus.spriteName = "tool_item_off";

				this.state = string.Empty;
				this.pre_state = 0;
			}
		}
	}
	#endregion



	#region サイズを調整
	/// <summary>
	/// サイズを調整
	/// </summary>
	/// <param name="item_sprt"></param>
	void ItemResize(UISprite item_sprt)
	{
		// Shrinking to 1×1 and then calling MakePixelPerfect returns the sprite to its native
		// pixel size, so the localSize read next reflects the source image's proportions.
		item_sprt.height = 1;
		item_sprt.width = 1;
		item_sprt.MakePixelPerfect();

		float sprt_h = item_sprt.localSize.y;
		float sprt_w = item_sprt.localSize.x;

		// The longer side is set to 64 while the aspect lock is on, so the other side scales with
		// it. The lock is then released so later size changes are free. For example, a native
		// 32×128 sprite becomes 16×64 and a 100×50 one becomes 64×32; a square takes the width
		// branch.
		if(sprt_h > sprt_w)
		{
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			item_sprt.height = 64;
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}
		else
		{
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			item_sprt.width = 64;
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}
	}
	#endregion



	#region アイテムの選択状態を管理
	/// <summary>
	/// ItemFrame is a 1-based slot number and indexes the arrays as ItemFrame - 1, so 0 or a value
	/// above the slot count throws.
	/// </summary>
	public void SingleItemSelect(int ItemFrame)
	{
		UISprite focus = this.use_focus[ItemFrame - 1].GetComponent<UISprite>();
		UISprite sprt = this.use_item[ItemFrame - 1].GetComponent<UISprite>();

		// アイテム選択 ---> アイテム使用
		if(this.pre_state != ItemFrame)
		{
			AudioController.Play("btn_tap");

			// 他のアイテム選択状態を初期化
			ItemSelectReset();

			// 使用するアイテムを選択状態にする
			focus.spriteName = "tool_item_on";
			// For example, slot 2 holding item 7 sets state to "Item7_use".
			this.state = "Item" + this.box_state[ItemFrame - 1] + "_use";
			this.pre_state = ItemFrame;
		}
		// アイテム使用 ---> アイテム確認
		else if(this.state.Contains("_use") && this.pre_state == ItemFrame)
		{
			// Reached on a second tap of the same slot while it is in the _use stage; it switches
			// that slot to the _up stage.
			AudioController.Play("up_screen");

			// 同じアイテムが選択されていたら、アイテムを確認状態にする
			ItemSelectReset();
			focus.spriteName = "tool_item_on";
			this.state = "Item" + this.box_state[ItemFrame - 1] + "_up";
			this.pre_state = ItemFrame;
		}
		// アイテム確認 ---> アイテム選択解除
		else if(this.state.Contains("_up") && this.pre_state == ItemFrame)
		{
			// A tap in the _up stage clears the selection entirely. pre_state 0 sends the next tap
			// on any slot to the first branch again.
			AudioController.Play("item_menu");

			// 選択状態を初期化
			ItemSelectReset();
			this.state = string.Empty;
			this.pre_state = 0;
		}
	}

	/// <summary>
	/// アイテムの選択状態をなくす
	/// </summary>
	public void ItemSelectReset()
	{
		this.state = string.Empty;

		// Loops over four focus objects whatever the array length.
		for(int count = 0; count < 4; count++)
		{
			UISprite focus = this.use_focus[count].GetComponent<UISprite>();
			focus.spriteName = "tool_item_off";
		}
	}
	#endregion



	#region アイテムのタッチ機能の切り替え
	/// <summary>
	/// アイテムのタッチ機能の切り替え（確認用の処理）
	/// </summary>
	public void ItemUseLock(bool mode)
	{
		for(int count = 0; count < 4; count++)
		{
			// mode true disables every item collider so taps are not received, and false enables
			// them again.
			this.use_item[count].GetComponent<Collider2D>().enabled = !mode;
		}
	}
	#endregion



	#region アイテムを使用不可にする
	/// <summary>
	/// アイテムを使用不可能に
	/// </summary>
	public void ActiveFalse()
	{
		// アイテムボタン
		for(int count = 0; count < this.use_item.Length; count++)
		{
			UISprite sprt = this.use_item[count].GetComponent<UISprite>();
			sprt.enabled = false;
		}
	}
	#endregion


}
