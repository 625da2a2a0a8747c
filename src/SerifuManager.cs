/*
 * Looks up a named dialogue entry in one of three setting assets and serves its lines one at a
 * time. SelectEvent picks the entry and shows the text frame, and TextChange writes the line at
 * text_cnt into the label. TextPosition, TextCharacter and SetTextAction read the position,
 * speaker and event of that same line. text_cnt is shared by all of them and is only changed
 * through TextChange's argument or the property, so it has to be set before reading. A failed
 * lookup sets not_event, which makes TextChange leave the label hidden and SetTextAction return an
 * empty string.
 */
using UnityEngine;

/// <summary>
/// 立ち絵の操作を行うクラス
/// </summary>
public class SerifuManager : MonoBehaviour
{
	/// <summary>キャラクターマネージャ</summary>
	public CharacterManager chara;



    /// <summary>立ち絵の設定ファイル</summary>
    [SerializeField]
    SerifuSetting cmn;

    /// <summary>立ち絵の設定ファイル</summary>
    [SerializeField]
    SerifuSetting item;

    /// <summary>立ち絵の設定ファイル</summary>
    [SerializeField]
    SerifuSetting stage;

	/// <summary>データーの項目を入手するパラメーター</summary>
	SerifuSetting.Data data;

    /// <summary>セリフテキストの枠</summary>
    public GameObject text_frame;

    /// <summary>セリフテキスト</summary>
    public GameObject text_label;


	/// <summary>管理するデーターの名前</summary>
	public string text_data { get; set; }

    /// <summary>セリフテキスト用の現在地管理</summary>
    public int text_cnt { get; set; }

    /// <summary>
    /// Set by TextChange when the entry after the current line has no character, marking the
    /// current line as the last one. Nothing in this class clears it.
    /// </summary>
    public bool text_close { get; set; }

    /// <summary>テキストデータが見つからなかったと</summary>
    bool not_event;

    #region データの選択
    /// <summary>
    /// データの選択
    /// </summary>
    /// <param name="name"></param>
    /// <param name="mode"></param>
    public void SelectEvent(string name, string mode)
    {
        // Reset first so that a previous miss does not suppress this event. text_data records the
        // requested name even when no entry is found, and on a miss data keeps the entry selected
        // before.
        not_event = false;
        this.text_data = name;

		// In stage mode the stage asset is searched first, then common, then item, so a stage
		// entry hides a same-named entry elsewhere. Within each array the first match wins.
		if (mode == "stage")
		{
			for(int count = 0; count < this.stage.data.Length; count++)
			{
				if(this.stage.data[count].name == name)
				{
					this.text_frame.SetActive(true);
					this.data = this.stage.data[count];
					return;
				}
			}

			for(int count = 0; count < this.cmn.data.Length; count++)
			{
				if(this.cmn.data[count].name == name)
				{
					this.text_frame.SetActive(true);
					this.data = this.cmn.data[count];
					return;
				}
			}

			for(int count = 0; count < this.item.data.Length; count++)
			{
				if(this.item.data[count].name == name)
				{
					this.text_frame.SetActive(true);
					this.data = this.item.data[count];
					return;
				}
			}
		}
		else if (mode == "cmn")
		{
			for (int count = 0; count < this.cmn.data.Length; count++)
			{
				if (this.cmn.data[count].name == name)
				{
					this.text_frame.SetActive(true);
					this.data = this.cmn.data[count];
					return;
				}
			}
		}
		else if (mode == "item")
		{
			for (int count = 0; count < this.item.data.Length; count++)
			{
				if (this.item.data[count].name == name)
				{
					this.text_frame.SetActive(true);
					this.data = this.item.data[count];
					return;
				}
			}
		}

        // テキスト無し
        not_event = true;
    }
    #endregion

    #region テキスト処理
    /// <summary>
    /// テキストを変更する処理
    /// </summary>
    /// <param name="num"></param>
    public void TextChange(int num = -1)
    {
        // The label is hidden before the check, so when no event was found the call leaves the
        // text hidden.
        UILabel lbl = text_label.GetComponent<UILabel>();
        lbl.enabled = false;

        if(not_event == true)
        {
            return;
        }

        if(num != -1)
        {
            this.text_cnt = num;
        }

        // Peeks at the next entry. A Character.None entry after the current one acts as the end
        // marker, so the current line is shown and text_close is set. param therefore needs an
        // entry past the last shown line.
        if(this.data.param[this.text_cnt + 1].chara == SerifuSetting.Character.None)
        {
            lbl.text = data.param[this.text_cnt].text;
            lbl.enabled = true;

			this.text_close = true;
        }
        else
        {
            lbl.text = data.param[this.text_cnt].text;
            lbl.enabled = true;
        }
    }

	#region テキストの表示位置を送る処理
	/// <summary>
	/// テキストの表示位置を送る処理
	/// </summary>
	/// <returns></returns>
	public string TextPosition()
	{
		// Maps the current line's Position to a lowercase string, and any other value returns
		// "error".
		if (data.param[text_cnt].pos == SerifuSetting.Position.Left)
		{
			return "left";
		}
		else if (data.param[text_cnt].pos == SerifuSetting.Position.Right)
		{
			return "right";
		}
		else if (data.param[text_cnt].pos == SerifuSetting.Position.Center)
		{
			return "center";
		}

		return "error";
	}
    #endregion

	/// <summary>
	/// テキストの情報を送る処理
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public string TextCharacter(string target)
	{
		// Returns the enum names as written, for example "Left" for where, unlike the lowercase
		// strings from TextPosition.
		if (target == "who")
		{
			return this.data.param[text_cnt].chara.ToString();
		}
		else if (target == "where")
		{
			return this.data.param[text_cnt].pos.ToString();
		}
		else
		{
			return "error";
		}
	}
	#endregion

	#region アクション処理
	/// <summary>
	/// アクション処理
	/// </summary>
	/// <returns></returns>
	public string SetTextAction()
    {
        // Returns an empty string when no event was found or the line has no event.
        if(not_event || data.param[text_cnt].eve == string.Empty)
        {
			return string.Empty;
        }
        else
        {
			return data.param[text_cnt].eve;
        }
	}
	#endregion
}
