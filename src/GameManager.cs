/*
 * Runs one stage of a tap-driven room exploration game on top of a set of manager components.
 * Awake reads the stage number from the scene name, sets up each manager and places the player on
 * a starting screen, and Start then loads the text data and fades the view in. Each click is
 * raycast and the hit object's name is passed, in turn, to the zoomed up-screen, the item pickup
 * and the stage gimmicks, which open up-screens, show text events, toggle furniture or warp
 * between screens. Opening an item up-screen saves the running text event in temp fields and going
 * back restores it, with item.state moving from an "_up" to a "_use" suffix. Screen moves, the
 * clear sequence and SceneMove share screen.blocker, which many methods switch on to stop touches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stage scripts build on this class through the virtual Awake, Start, StageUpdate, Gimmic,
/// TextAction, BackBtnAction and BgAction; the public methods here are what those scripts and the
/// UI buttons call.
/// </summary>
public class GameManager : MonoBehaviour
{
    #region 構造体

    /// <summary>
    /// Inspector-filled manager references; Awake copies each one into the read-only property of
    /// the same name, and every other method goes through those properties.
    /// </summary>
    [System.Serializable]
    public class Managers
    {
        public UIManager ui;
        public ScreenManager screen;
        public UpscreenManager up_screen;
        public ItemManager item;
        public CharacterManager chara;
        public SerifuManager serifu;
        public ClearObj clear;
    }
    /// <summary>
    /// Must be filled in the scene before Awake runs, since Awake calls InitSetting on five of
    /// these references.
    /// </summary>
    public Managers managers;

    public tk2dCamera main_camera;

    public UI_Fade fade;

    /// <summary>
    /// Scene objects shared by all stages: the "open" versions of drawers, shelves, ovens, sinks
    /// and refrigerators, plus the two character sprites and the two colors used to highlight the
    /// speaker.
    /// </summary>
    [System.Serializable]
    public class Commons
    {
        /// <summary>
        /// Each entry is the open state of one drawer; ClosetDrawers and CmnOpenReset use the array
        /// length, so it may be empty, but any index passed from Gimmic must exist.
        /// </summary>
        public GameObject[] cmn01_drawer_open;

        public GameObject[] cmn03_shelf_open;
        public GameObject[] cmn03_oven_open;
        public GameObject[] cmn03_sink_open;
        public GameObject[] cmn03_refrigerators_open;

        /// <summary>
        /// Either renderer may be left unset; the text methods check each one for null before
        /// coloring it.
        /// </summary>
        public SpriteRenderer chara_woman;
        public SpriteRenderer chara_nurse;
        /// <summary>
        /// Color given to the character who is speaking; the other character gets chara_hide.
        /// </summary>
        public Color chara_show;
        public Color chara_hide;
    }
    public Commons commons;

    #endregion

    #region 外部取得用
    /// <summary>
    /// Set once in Awake from managers.ui; the private setter keeps other classes from replacing
    /// it.
    /// </summary>
    public UIManager ui { get; private set; }

    public ScreenManager screen { get; private set; }

    public UpscreenManager up_screen { get; private set; }

    public ItemManager item { get; private set; }

    public CharacterManager chara { get; private set; }

    public SerifuManager serifu { get; private set; }

    public ClearObj clear { get; private set; }

    /// <summary>
    /// 何番目かな？
    /// </summary>
    public static int stage_num { get; private set; }
    #endregion

    /// <summary>
    /// ゲームクリアしたかどうか
    /// </summary>
    protected bool clear_flg { get; set; }
    /// <summary>
    /// HappyEndもしくはTrueEndもしくはBindEndどれみたかどうかクリアミッション用
    /// </summary>
    protected int ending_num { get; set; }

    /// <summary>
    /// ハート演出のフェード時間
    /// </summary>
    protected float fade_time { get; set; }

    /// <summary>
    /// ハート演出の待ち時間
    /// </summary>
    protected float wait_time { get; set; }

    /// <summary>
    /// アップスクリーンから戻ったときに開始するテキストイベント名
    /// </summary>
    protected string temp_serifu_data { get; set; }

    /// <summary>
    /// 一旦止めたテキストイベントの番号を司る
    /// </summary>
    protected int temp_serifu_cnt { get; set; }

    /// <summary>
    /// アイテム入手フラグ
    /// </summary>
    public bool item_get_flg { get; set; }

    #region ライフ

    /// <summary>
    /// 予め参照などしておくもの、OnScreenManager内でしか参照・依存しないものをここで初期化
    /// </summary>
    protected virtual void Awake()
    {
        // 初期化
        {
            //参照取得
            {
                // These copies must be taken before the InitSetting calls and StageSetUp below,
                // which read them through the properties.
                ui = managers.ui;
                screen = managers.screen;
                up_screen = managers.up_screen;
                item = managers.item;
                chara = managers.chara;
                serifu = managers.serifu;
                clear = managers.clear;
            }

            //変数初期化
            {
                // The number after the first five characters of the scene name becomes the stage,
                // so "Stage07" gives 7 and "Stage12" gives 12; a scene without "Stage" in its name
                // gives 0. The value is static, so it stays readable from other scripts until the
                // next scene's Awake.
                if (SceneManager.GetActiveScene().name.Contains("Stage")) stage_num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));       //シーンファイルのstageの後の数字に入れているが、0はタイトル、1~はステージ　結果的に始まる前は0、始まったら1以上になり始める。
                else stage_num = 0;
                
                // PlayerPrefs supplies the range, with 1.4 and 2.0 seconds when the keys were
                // never saved.
                float fade_min = PlayerPrefs.GetFloat("fade_min", 1.4f);                                                                                                                //演出のフェード時間の最小値
                float fade_max = PlayerPrefs.GetFloat("fade_max", 2.0f);                                                                                                                //演出のフェード時間の最大値
                // Picked once per scene load; StageClear and ShowJoint reuse the same value, so
                // both halves of the clear effect run for the same time, for example 1.7 seconds.
                fade_time = UnityEngine.Random.Range(fade_min, fade_max);                                                                                                               //演出のフェードの時間は Playerのデータを参照して決める

                float wait_min = PlayerPrefs.GetFloat("wait_min", 0.3f);                                                                                                                //演出の表示時間の最小値
                float wait_max = PlayerPrefs.GetFloat("wait_max", 0.8f);                                                                                                                //演出の表示時間の最大値
                // With the defaults this lies between 0.3 and 0.8 seconds; ShowJoint uses it only
                // in clear mode 1.
                wait_time = UnityEngine.Random.Range(wait_min, wait_max);                                                                                                               //演出の待ち時間は Playerのデータを参照して決める
            }

            //各マネージャーの初期設定
            {
                // Managers are set up in this fixed order before StageSetUp, so the first warp
                // already sees them set up.
                ui.InitSetting();
                item.InitSetting();
                chara.InitSetting();
                screen.InitSetting();
                up_screen.InitSetting();
            }

            //開始まで画面ロック、ツール非表示
            screen.blocker.SetActive(true);
            // Both tool bars stay hidden, and the blocker stays on, until Start has finished its
            // fade-in.
            ui.tool.top.obj.SetActive(false);
            ui.tool.bottom.obj.SetActive(false);

            // Runs last in Awake, so the starting screen, its move buttons and its location label
            // are in place before Start reveals the view.
            StageSetUp();
        }
    }
    
    /// <summary>
    /// 各stageなどのManagerのAwakeが行われた静かに読み込み
    /// </summary>
    protected virtual IEnumerator Start()
    {
        //攻略ヒント文章をセットアップ
        ui.hint.hintweb.Init(stage_num);

        //2Dテキストをセットアップ
        yield return LoadXmlUtility.ILoad();
        // Waits one more frame after the XML load before the ads are set up.
        yield return null;

        //プラグインの初期化
        if (AdManager.Instance != null)
        {
            // The ad plugin is set up only when its singleton exists; the fade-in below starts two
            // seconds later.
            AdManager.Instance.Init();
        }
        // Fixed two-second pause while the screen is still dark, before the 1.5-second fade-in
        // starts.
        yield return new WaitForSeconds(2.0f);

        //フェードインの暗転解除
        yield return StartCoroutine(fade.UIFadeIn(1.5f, null, string.Empty));
        // After the fade-in the fade overlay is switched off; only then are touches and the tool
        // bars turned back on.
        fade.UIFadeOff();

        //画面ロック解除
        screen.blocker.SetActive(false);

        //ツール、メニューを有効化
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        // Banners are shown only on stage scenes; a scene counted as stage 0 starts without them.
        if(stage_num != 0)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
    }

    /// <summary>
    /// Unity's per-frame update; the click handling runs first and StageUpdate runs last, on every
    /// frame whether or not anything was clicked.
    /// </summary>
    private void Update()
    {
        // Only the frame in which the left button or a touch goes down is handled, so holding it
        // down does not repeat the action.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            // Uses the 3D physics raycast from the main camera, so only objects with a 3D collider
            // can be clicked here.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                Debug.Log("Hit.transform.name:" + hit.transform.name);
                // The same name goes to all three handlers in this order: a matching up-screen
                // opens first, then an item pickup, then Gimmic; one click can therefore trigger
                // more than one of them.
                UpscreenObject(hit.transform.name);
                // Names such as "Item3" or "Item12" count as items: the first four characters must
                // be "Item" and at least one character must follow.
                if (hit.transform.name.Length >= 5 && hit.transform.name.Substring(0, 4) == "Item")
                {
                    // The digits after "Item" give the slot number, so "Item12" gives 12; the
                    // sprite name is what the item up-screen is opened with.
                    int item_num = int.Parse(hit.transform.name.Substring(4));
                    string item_name = hit.transform.GetComponent<SpriteRenderer>().sprite.name;
                    ItemGet(item_num, item_name);
                    // The picked-up object is switched off so it cannot be clicked again.
                    hit.transform.gameObject.Disable();
                }
                Gimmic(hit.transform.name);
            }
        }
        // Hook for stage scripts, called after the click handling on every frame.
        StageUpdate();
    }
    /// <summary>
    /// 各stageなどのManagerのUpdateが行われた後に呼び出し
    /// </summary>
    protected virtual void StageUpdate() { }

    #endregion
    
    #region Serifu,SerifuBtn

    /// <summary>
    /// タップボタンのフェード処理
    /// </summary>
    /// <param name="btn_show"></param>
    /// <returns></returns>
    public IEnumerator ShowBtnTap(bool btn_show)
    {
        // Turns the tap button on or off and keeps its collider off for at least one frame, so a
        // click landing in the frame the button changes cannot reach it.
        Collider2D tap_collider = ui.tool.bottom.btn_tap.GetComponent<Collider2D>();
        ui.tool.bottom.btn_tap.SetActive(btn_show);
        tap_collider.enabled = false;

        // Any wait resumes on a later frame, so this only waits about one frame.
        yield return new WaitForSeconds(0.001f);

        tap_collider.enabled = true;
    }

    /// <summary>
    /// クローズボタンのフェード処理
    /// </summary>
    /// <param name="btn_show"></param>
    /// <returns></returns>
    public IEnumerator ShowBtnClose(bool btn_show)
    {
        // Same one-frame collider pause as ShowBtnTap, for the close button.
        Collider2D close_collider = ui.tool.bottom.btn_close.GetComponent<Collider2D>();
        ui.tool.bottom.btn_close.SetActive(btn_show);
        close_collider.enabled = false;

        yield return new WaitForSeconds(0.001f);

        close_collider.enabled = true;
    }

    /// <summary>
    /// テキストが表示されている時はクローズボタンを出し、表示されてない時はタップボタンを出す
    /// </summary>
    private void ToggleBtnText()
    {
        // When text_close is set the close button is shown and the tap button hidden; otherwise
        // the tap button is shown and the close button hidden. Both start as coroutines and finish
        // on a later frame.
        if (serifu.text_close)
        {
            StartCoroutine(ShowBtnTap(false));
            StartCoroutine(ShowBtnClose(true));
        }
        else
        {
            StartCoroutine(ShowBtnTap(true));
            StartCoroutine(ShowBtnClose(false));
        }
    }

    #endregion
    #region Menu
    /// <summary>
    /// 他ゲームへの移動ボタンを消す
    /// </summary>
    public void HideMoreApp()
    {
        // Looks the button up by its path under the joint object, so renaming or moving it in the
        // hierarchy breaks this lookup.
        ui.joint.obj.transform.Find("Btn_Frame/Btn_MoreApp").gameObject.SetActive(false);
    }

    /// <summary>
    /// メニューボタンを押してる時にメニューを出す
    /// </summary>
    public void ShowMenu()
    {
        // Opening the menu blocks the stage, swaps both banners for the rectangle ad, then enables
        // the menu; HideMenu undoes each step in the same order.
        screen.blocker.SetActive(true);
        AdManager.Instance.BannerHide("上段バナー");
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.RectangleShow("レクタングル");
        ui.MenuEnable();
    }

    /// <summary>
    /// メニューボタンをもう一度押した時にメニューを閉じる
    /// </summary>
    public void HideMenu()
    {
        // Exact mirror of ShowMenu: unblocks the stage, brings the banners back and hides the
        // rectangle ad.
        screen.blocker.SetActive(false);
        AdManager.Instance.BannerShow("上段バナー");
        AdManager.Instance.BannerShow("下段バナー");
        AdManager.Instance.RectangleHide("レクタングル");
        ui.MenuDisable();
    }

    #endregion
    #region Serifu

    /// <summary>
    /// テキストを出す。テキストイベント内でテキストを繰り返し表示する場合はnumで指定する
    /// </summary>
    /// <param name="gimmic"></param>
    /// <param name="num"></param>
    public void SerifuShow(string gimmic, int num = 0, string eve = "stage")
    {
        // The event and its line num are set before "who", "where" and position are read, because
        // those come from the current event line.
        serifu.text_close = false;
        serifu.SelectEvent(gimmic, eve);
        serifu.TextChange(num);

        string who = serifu.TextCharacter("who");
        Debug.Log(who);

        // The string from serifu.SetTextAction goes to TextAction, which is empty here and
        // overridden by stage scripts to react to particular events.
        TextAction(serifu.SetTextAction());
        // The label is placed only after TextChange has loaded the line, so its "position" value
        // comes from the current line.
        GetTextPosition();

        // Only the speaker is drawn in the show color; any other "who" leaves both colors as they
        // were. A stage may set only one of the renderers.
        if (who == "Woman" && commons.chara_woman != null)
        {
            commons.chara_woman.color = commons.chara_show;
            if (commons.chara_nurse != null) commons.chara_nurse.color = commons.chara_hide;
        }
        else if (who == "Nurse" && commons.chara_nurse != null)
        {
            if (commons.chara_woman != null) commons.chara_woman.color = commons.chara_hide;
            commons.chara_nurse.color = commons.chara_show;
        }

        // The gimmick button is turned on for every text, and the tap and close buttons are then
        // set from text_close.
        ui.tool.bottom.btn_gimmic.SetActive(true);
        ToggleBtnText();
    }

    /// <summary>
    /// 10文字づつ分割されたテキストの切り替え処理
    /// </summary>
    public void SerifuChange()
    {
        serifu.text_cnt++;
        string who = serifu.TextCharacter("who");
        GetTextPosition();

        // The new line is loaded after the label has been placed, which is the reverse of
        // SerifuShow.
        serifu.TextChange(-1);
        TextAction(serifu.SetTextAction());

        // Same speaker highlighting as in SerifuShow: only a known speaker with an assigned
        // renderer changes any color.
        if (who == "Woman" && commons.chara_woman != null)
        {
            commons.chara_woman.color = commons.chara_show;
            if (commons.chara_nurse != null) commons.chara_nurse.color = commons.chara_hide;
        }
        else if (who == "Nurse" && commons.chara_nurse != null)
        {
            if (commons.chara_woman != null) commons.chara_woman.color = commons.chara_hide;
            commons.chara_nurse.color = commons.chara_show;
        }
        ToggleBtnText();
    }

    /// <summary>
    /// Reads the current line's position and sets the text label; "left", "right" and "center" all
    /// use the same anchors 288 units either side, "center" alone centers the pivot, and any other
    /// value leaves the label unchanged.
    /// </summary>
    public void GetTextPosition()
    {
        string position = serifu.TextPosition();

        UILabel label = serifu.text_label.GetComponent<UILabel>();
        if (position == "left")
        {
            label.leftAnchor.absolute = -288;
            label.rightAnchor.absolute = 288;
            // The anchors are reset after the new offsets are set, so the layout uses them right
            // away; the pivot is changed afterwards.
            label.ResetAndUpdateAnchors();
            label.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (position == "right")
        {
            label.leftAnchor.absolute = -288;
            label.rightAnchor.absolute = 288;
            label.ResetAndUpdateAnchors();
            label.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (position == "center")
        {
            label.leftAnchor.absolute = -288;
            label.rightAnchor.absolute = 288;
            label.ResetAndUpdateAnchors();
            label.pivot = UIWidget.Pivot.Center;
        }
    }
    #endregion

    #region Screen
    /// <summary>
    /// 画面をタッチできなくする
    /// </summary>
    /// <param name="lock_tgl"></param>
    public void ScreenLock(bool lock_tgl)
    {
        // The move button is always the opposite of the blocker: locked hides it, unlocked shows
        // it.
        screen.blocker.SetActive(lock_tgl);
        ui.tool.bottom.btn_move.SetActive(!lock_tgl);
    }

    /// <summary>
    /// 2つの今いる画面の場所のスクリーン番号を知る
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public int ScreenGetState(string target)
    {
        // Only "now" and "prev" are recognised; any other string returns -1, which no screen index
        // uses.
        if (target == "now")
        {
            return screen.now_staget;
        }
        else if (target == "prev")
        {
            return screen.prev_staget;
        }

        return -1;
    }

    /// <summary>
    /// 画面のワープ移動。テキスト無し。
    /// </summary>
    /// <param name="_stagename"></param>
    public void PreStagewarp(string _stagename)
    {
        // Unlike ScreenMove, a warp does not call BgAction; callers that need it call it
        // themselves.
        screen.ScreenWarp(_stagename);
        // Every warp refreshes the move buttons and the location for the new screen.
        MoveLimit();
        ScreenName();
    }


    /// <summary>
    /// 左右中央移動による画面の切り替え。左ボタン、右ボタン、中央ボタン、入口から奥への連番移動に使用
    /// </summary>
    /// <param name="direction"></param>
    public void ScreenMove(string direction)
    {
        // Only "left", "right" and "center" move the screen and refresh the buttons; any other
        // value still updates the label and calls BgAction for the current screen.
        if (direction == "left")
        {
            screen.LeftMove();
            MoveLimit();
        }
        else if (direction == "right")
        {
            screen.RightMove();
            MoveLimit();
        }
        else if (direction == "center")
        {
            screen.CenterMove();
            MoveLimit();
        }
        ScreenName();
        // Called after every move, so stage scripts can react to the screen just entered.
        BgAction(screen.now_staget);
    }

    /// <summary>
    /// 自分の居場所の表示
    /// </summary>
    public void ScreenName()
    {
        int state = screen.now_staget;
        UILabel now_location = ui.tool.top.location.GetComponent<UILabel>();
        // The current screen number is used directly as an index into screen_name, so that list
        // needs an entry for every screen the player can reach.
        now_location.text = screen.screen_name[state];
    }

    /// <summary>
    /// 左右中央移動できなくなる場所を設ける
    /// </summary>
    public void MoveLimit()
    {
        // All three move buttons are hidden first, and the switch then turns on only those allowed
        // on the current screen.
        GameObject btn_left = ui.tool.bottom.btn_left;
        GameObject btn_right = ui.tool.bottom.btn_right;
        GameObject btn_in = ui.tool.bottom.btn_in;

        btn_left.SetActive(false);
        btn_right.SetActive(false);
        btn_in.SetActive(false);

        // Screens 0, 1, 2, 5, 9, 10 and 13 get left and right; 3, 4, 6, 7 and 8 get only the in
        // button; 12 gets only right and 14 only left; any other number leaves all three hidden.
        switch (screen.now_staget)
        {
            case 0:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 1:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 2:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 3:
                btn_in.SetActive(true);
                break;
            case 4:
                btn_in.SetActive(true);
                break;
            case 5:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 6:
                btn_in.SetActive(true);
                break;
            case 7:
                btn_in.SetActive(true);
                break;
            case 8:
                btn_in.SetActive(true);
                break;
            case 9:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 10:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 12:
                btn_right.SetActive(true);
                break;
            case 13:
                btn_left.SetActive(true);
                btn_right.SetActive(true);
                break;
            case 14:
                btn_left.SetActive(true);
                break;
            default: break;
        }
    }

    /// <summary>
    /// フェード付きで画面切り替え。ドア使用時に使う
    /// </summary>
    public IEnumerator ScreenFade(string screen_name)
    {
        // Blocks touches and hides the tool bars, then plays the fade tween forward for half a
        // second so the warp happens while the view is covered.
        ChangeScreenLock(true);
        screen.screen_fade.PlayForward();
        yield return new WaitForSeconds(0.5f);

        // PreStagewarp also refreshes the move buttons and location label while the view is still
        // covered.
        PreStagewarp(screen_name);
        screen.screen_fade.PlayReverse();
        yield return new WaitForSeconds(0.5f);

        ChangeScreenLock(false);
        int num = 0;
        // The screen number comes from the name, so "Screen_04" gives 4; if the rest is not a
        // number TryParse leaves num at 0.
        int.TryParse(screen_name.Replace("Screen_", string.Empty), out num);
        // BgAction runs only after the fade back in and the unlock, so stage reactions happen with
        // the view visible.
        BgAction(num);
    }
    #endregion

    #region Upscreen

    /// <summary>
    /// 拡大画面表示後に画面遷移しないように画面をタッチできなくする
    /// </summary>
    /// <param name="lock_tgl"></param>
    public void UpScreenLock(bool lock_tgl)
    {
        // Hides the gimmick button while locked and shows it again when unlocked.
        screen.blocker.SetActive(lock_tgl);
        ui.tool.bottom.btn_gimmic.SetActive(!lock_tgl);
    }

    /// <summary>
    /// 拡大オブジェクト表示
    /// </summary>
    public void UpscreenObject(string target)
    {
        // Compares the clicked name with every up-screen object; each match calls UpscreenShow, so
        // duplicate names open it more than once.
        for (int f = 0; f < up_screen.obj.Count; f++)
        {
            if (target == up_screen.obj[f].name)
            {
                UpscreenShow(target);
            }
        }
    }

    /// <summary>
    /// 拡大画像表示のみならずクリック演出の場合なども含む
    /// </summary>
    /// <param name="name"></param>
    /// <param name="situation"></param>
    public void UpscreenShow(string name, string situation = "Upscreen")
    {
        // State 0 means no up-screen is open yet, so opening the first one shows the text frame
        // and hides the move button.
        if (up_screen.state == 0)
        {
            serifu.text_frame.SetActive(true);
            ui.tool.bottom.btn_move.SetActive(false);
        }

        // Nothing opens once the number of open up-screens has reached up_screen.max.
        if (up_screen.state < up_screen.max)
        {
            switch (situation)
            {
                // "Upscreen" and "TextUp" do the same thing: a sound, a new up-screen layer, and
                // the close button.
                case "Upscreen":
                    AudioController.Play("up_screen");
                    up_screen.Show(name);
                    StartCoroutine(ShowBtnClose(true));
                    break;
                case "TextUp":
                    AudioController.Play("up_screen");
                    up_screen.Show(name);
                    StartCoroutine(ShowBtnClose(true));
                    break;
                case "ItemUp":
                    string item_state = "non";
                    // When a layer is open, the last entry of multi_up tells whether the top layer
                    // is already an item view; with none open the check uses "non".
                    if(up_screen.state != 0) item_state = up_screen.multi_up[up_screen.multi_up.Count - 1];
                    // If an item view is already on top it is replaced in place with Change
                    // instead of adding another layer.
                    if (item_state.Contains("item"))
                    {
                        SerifuShow(name, 0, "item");
                        up_screen.Change(name);
                    }
                    else
                    {
                        // The running text event and line are saved only when the item is not
                        // already in its "_up" state; ItemGet sets that state after this call, so
                        // a first pickup still reaches here.
                        if(item.state.Contains("_up") == false)
                        {
                            temp_serifu_data = serifu.text_data;
                            temp_serifu_cnt = serifu.text_cnt;
                            SerifuShow(name, 0, "item");
                            up_screen.Show(name);
                        }
                    }
                    // Every "ItemUp" call shows the close button, even when neither branch opened
                    // anything.
                    StartCoroutine(ShowBtnClose(true));
                    break;
                default: break;
            }
        }
    }

    /// <summary>
    /// アップ画面の切り替え。アイテム２個使用時、電話番号メモ帳から書いた番号選択時に使えばいいよ。
    /// </summary>
    /// <param name="up_name"></param>
    public void UpscreenChange(string up_name)
    {
        // Replaces the top up-screen instead of pushing a new one, so the count of open layers
        // stays the same.
        up_screen.Change(up_name);
    }


    /// <summary>
    /// アップスクリーンの終了
    /// </summary>
    /// <param name="itemclose"></param>
    public void UpscreenBack(bool itemclose = false)
    {
        // Any back step clears the pickup flag set by ItemGet.
        if(item_get_flg) item_get_flg = false;
        // With one layer or none left, going back closes everything instead of popping.
        if (up_screen.state <= 1)
        {
            UpscreenClose();
        }
        else
        {
            // Pops one layer, then shows text for the layer now on top.
            serifu.text_frame.SetActive(false);
            up_screen.Back();
            StartCoroutine(ShowBtnClose(true));            
            // After a fresh pickup the saved text event resumes and the item moves to its usable
            // state, for example "Item3_up" becomes "Item3_use".
            if (item.state.Contains("_up"))
            {
                SerifuShow(temp_serifu_data, temp_serifu_cnt);
                temp_serifu_data = string.Empty;
                temp_serifu_cnt = 0;
                item.state = item.state.Replace("_up", "_use");
            }
            else if (itemclose)
            {
                // With itemclose set the saved event is also resumed, but item.state is left as it
                // is.
                SerifuShow(temp_serifu_data, temp_serifu_cnt);
                temp_serifu_data = string.Empty;
                temp_serifu_cnt = 0;
            }
            else
            {
                // Otherwise the text event named after the remaining up-screen is shown from its
                // first line.
                SerifuShow(up_screen.now_up);
            }
        }
    }

    /// <summary>
    /// 強制終了
    /// </summary>
    public void UpscreenClose()
    {
        // Returns to normal play in one step whatever the number of open layers: hides the text
        // frame, shows the move button, resets the text counters and the saved event, and hides
        // the close and gimmick buttons.
        serifu.text_frame.SetActive(false);
        ui.tool.bottom.btn_move.SetActive(true);
        up_screen.Close();
        serifu.text_cnt = 0;
        serifu.text_close = false;
        temp_serifu_data = string.Empty;
        temp_serifu_cnt = 0;
        StartCoroutine(ShowBtnClose(false));
        ui.tool.bottom.btn_gimmic.SetActive(false);
    }

    #endregion

    #region Item

    /// <summary>
    /// ItemNum番目、Nameの写真のアイテムを有効化
    /// </summary>
    public void ItemGet(int num, string name, bool mode = true)
    {
        // The item slot is enabled in both modes; only mode decides whether the pickup is
        // announced.
        item.ItemEnable(num, name);

        if (mode)
        {
            // With mode true the pickup plays a sound and opens the item up-screen before
            // item.state becomes, for example, "Item2_up" for slot 2.
            item_get_flg = true;

            AudioController.Play("item_get");
            UpscreenShow(name, "ItemUp");
            item.state = "Item" + num + "_up";
        }
        else
        {
            // With mode false the item is added without any effect and is usable right away, for
            // example "Item2_use".
            item.state = "Item" + num + "_use";
        }
    }

    /// <summary>
    /// ItemNum番目のアイテムを無効化
    /// </summary>
    public void ItemUse(int num)
    {
        item.ItemDisable(num);
    }

    /// <summary>
    /// 一つだけのアイテムが選択された時。
    /// </summary>
    public void ItemSelect(GameObject use_item_obj, int use_item_num)
    {
        // pre_state holds the last selected slot; tapping a different slot just selects it.
        if (item.pre_state != use_item_num)
        {
            item.SingleItemSelect(use_item_num);
        }
        else
        {
            // A second tap on the same usable item opens its up-screen, using the sprite name of
            // the tapped icon, and then selects the slot again.
            if (item.state.Contains("_use") && item.pre_state == use_item_num)
            {
                string item_name = use_item_obj.GetComponent<UISprite>().GetAtlasSprite().name;
                UpscreenShow(item_name, "ItemUp");
                item.SingleItemSelect(use_item_num);
            }
            else if (item.state.Contains("_up") && item.pre_state == use_item_num)
            {
                // A second tap while the item is still in its "_up" state only selects the slot
                // again, without opening another up-screen.
                item.SingleItemSelect(use_item_num);
            }
        }
    }
    #endregion

    #region Hint
    /// <summary>
    /// ヒント機能:WebView表示
    /// </summary>
    public void HintShow()
    {
        // The blocker stays on while the hint view is open; HintHide removes both.
        screen.blocker.SetActive(true);
        ui.hint.hintweb.Show();
    }

    /// <summary>
    /// ヒント機能:閉じる
    /// </summary>
    public void HintHide()
    {
        screen.blocker.SetActive(false);
        ui.hint.hintweb.Hide();
    }
    #endregion

    #region Tension
    /// <summary>
    /// ミッションが表示された中で目当てのミッションが終わってステージクリアエフェクト表示
    /// </summary>
    public void ClearShow(bool tgl)
    {
        // True blocks touches and shows the clear object; false plays the clear button's alpha
        // tween backwards.
        if (tgl)
        {
            screen.blocker.SetActive(true);
            ui.clear.obj.SetActive(true);
        }
        else
        {
            TweenAlpha clear_alpha = ui.clear.btn_clear.GetComponent<TweenAlpha>();
            clear_alpha.PlayReverse();
        }
    }

    /// <summary>
    /// ミッションが表示された中で目当てのミッションが終わってステージクリアエフェクトの表示時間
    /// </summary>
    /// <param name="_duration"></param>
    public void ClearFadeTime(float _duration)
    {
        // StageClear calls this after its wait, so the button becomes clickable and the reverse
        // fade played later by ClearShow(false) lasts the same fade_time.
        TweenAlpha clear_alpha = ui.clear.btn_clear.GetComponent<TweenAlpha>();
        Collider2D clear_collider = ui.clear.btn_clear.GetComponent<Collider2D>();
        clear_alpha.duration = _duration;
        clear_collider.enabled = true;
    }
    #endregion

    #region Joint
    /// <summary>
    /// 結果表示
    /// </summary>
    public void JointShow()
    {
        // Starts the heartbeat music before the result screen is enabled.
        AudioController.PlayMusic("heartbeat");
        ui.JointEnable();
    }
    #endregion

    #region ---Manager---

    #region -DataSave-
    /// <summary>
    /// データをセーブ
    /// </summary>
    public void ActSaveGame()
    {
        // Saving and sending are separate calls; ShowJoint makes both before the result screen
        // appears.
        clear.StageSave();
    }

    /// <summary>
    /// サーバーへデータを送る
    /// </summary>
    public void ActServerSend()
    {
        // Runs as a coroutine on this object, so StopAllCoroutines in OnDestroy ends it if the
        // scene unloads first.
        StartCoroutine(clear.ServerSend());
    }
    #endregion

    #endregion

    #region OnApplication
    /// <summary>
    /// Acts only when ads are enabled: going to the background pauses all audio; coming back on a
    /// stage shows a full-screen ad and resumes the audio.
    /// </summary>
    private void OnApplicationPause(bool Pause)
    {
        if (AdManager.IsAd)
        {
            if (!Pause)
            {
                if (stage_num != 0)
                {
                    AdManager.Instance.FullScreenAdShow();
                    if (AudioController.Instance != null)
                        AudioController.UnpauseAll(0f);
                }
            }
            else
            {
                if (AudioController.Instance != null)
                    AudioController.PauseAll(0f);
            }
        }

    }

    #endregion
    #region OnDestroy
    private void OnDestroy()
    {
        // Stops the coroutines started here, then forces a collection and frees unused assets
        // before the next scene runs.
        StopAllCoroutines();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region オーダーオブジェクト

    /// <summary>
    /// コモン以外から受け取るもの
    /// </summary>
    /// <param name="Name"></param>
    public virtual void Gimmic(string Name)
    {
        // Any name containing "Cmn0" is a shared object: when no up-screen is open the "TextUp"
        // one is opened first, then the text event with the object's own name is shown from the
        // "cmn" set.
        if (Name.Contains("Cmn0"))
        {
            int state = up_screen.state;
            if (state == 0) UpscreenShow("TextUp");
            SerifuShow(Name, 0, "cmn");
        }

        switch (Name)
        {
            // After stage 7 the vase also shows a second text, which replaces the first one
            // started just above.
            case "Cmn00_Vase":
                if (stage_num > 7)
                {
                    SerifuShow("Cmn00_Vase_02", 0, "cmn");
                }
                break;
            case "Door_Kitchen":
                PreStagewarp("Screen_03");
                break;
            case "Door_Corridor":
                // Only the corridor door uses the faded warp; the other doors switch screens at
                // once.
                StartCoroutine(ScreenFade("Screen_04"));
                break;
            case "Door_Corner":
                PreStagewarp("Screen_05");
                break;
            case "Door_Bathroom":
                PreStagewarp("Screen_08");
                // This warp calls BgAction directly, as ScreenFade and ScreenMove do.
                this.BgAction(8);
                break;
            case "Up01_Drawer00":
                // Closed and open drawer objects share an index, so a tap on either toggles the
                // same drawer.
                ClosetDrawers(0);
                break;
            case "Up01_Drawer01":
                ClosetDrawers(1);
                break;
            case "Up01_Drawer02":
                ClosetDrawers(2);
                break;
            case "Up01_DrawerOpen00":
                ClosetDrawers(0);
                break;
            case "Up01_DrawerOpen01":
                ClosetDrawers(1);
                break;
            case "Up01_DrawerOpen02":
                ClosetDrawers(2);
                break;
            case "Up03_Shelf00":
                KitchenShelfs(0);
                break;
            case "Up03_Shelf01":
                KitchenShelfs(1);
                break;
            case "Up03_Oven00":
                KitchenOvens(0);
                break;
            case "Up03_Oven01":
                KitchenOvens(1);
                break;
            case "Up03_Oven02":
                KitchenOvens(2);
                break;
            case "Up03_Oven03":
                KitchenOvens(3);
                break;
            case "Up03_Sink00":
                KitchenSinks(0);
                break;
            case "Up03_Sink01":
                KitchenSinks(1);
                break;
            case "Up03_Refrigerator00":
                KitchenRefrigerators(0);
                break;
            case "Up03_Refrigerator01":
                KitchenRefrigerators(1);
                break;
            default: break;
        }
    }

    /// <summary>
    /// テキストイベント終了時にそのテキストイベントによって処理する場合
    /// </summary>
    public virtual void TextAction(string eve)
    {
    }

    /// <summary>
    /// 戻るボタンを押した時に処理する場合
    /// </summary>
    public virtual void BackBtnAction()
    {
        // Going back closes every open drawer, shelf, oven, sink and refrigerator; an override
        // that skips the base call keeps them open.
        CmnOpenReset();
    }

    /// <summary>
    /// 画面移動時に処理する場合
    /// </summary>
    public virtual void BgAction(int num)
    {
    }

    #endregion
    
    #region シーン移動

    /// <summary>
    /// シーンを読み込む
    /// </summary>
    /// <param name="where"></param>
    public IEnumerator SceneMove(string where)
    {
        // The stage number is split into tens and ones digits, so stage 7 gives 0 and 7 and loads
        // "Stage07".
        int ten = stage_num / 10 % 10;
        int one = stage_num / 1 % 10;
        if (where == "next")
        {
            // For "next" the digits come from the following stage, so stage 9 gives "Stage10";
            // only the last two digits are used.
            ten = (stage_num + 1) / 10 % 10;
            one = (stage_num + 1) / 1 % 10;

        }

        // Touches and the move button are blocked and the music fades over one second while the
        // screen fades out.
        ScreenLock(true);
        AudioController.StopMusic(1f);

        // The scene changes only after the 2.5-second fade-out has finished; an unknown
        // destination still fades out but loads nothing.
        yield return StartCoroutine(fade.UIFadeOut(2.5f, null, string.Empty));

        switch (where)
        {
            case "retry":
                SceneManager.LoadScene("Stage" + ten + one);
                break;
            case "select":
                SceneManager.LoadScene("StageSelect");
                break;
            case "next":
                // Stage 20 has no next stage: ending_num 0 leads to "Ending" and any other value
                // to "TrueEnding".
                if (stage_num == 20)
                {
                    if (ending_num == 0)
                    {
                        SceneManager.LoadScene("Ending");
                    }
                    else
                    {
                        SceneManager.LoadScene("TrueEnding");
                    }
                }
                else
                {
                    SceneManager.LoadScene("Stage" + ten + one);
                }
                break;
            case "title":
                SceneManager.LoadScene("Title");
                break;
            case "result":
                SceneManager.LoadScene("Result");
                break;
            case "true":
                SceneManager.LoadScene("TrueEnding");
                break;
            case "bad":
                SceneManager.LoadScene("BadEnding");
                break;
            case "opening":
                SceneManager.LoadScene("Opening");
                break;
            case "st01":
                SceneManager.LoadScene("Stage01");
                break;
            default: break;
        }
    }
    #endregion

    #region Setup
    /// <summary>
    /// Setup処理を切り分け
    /// </summary>
    public void StageSetUp()
    {
        // Each stage from 1 to 20 starts on a fixed screen; stage 0 and any other number start on
        // "Screen_00".
        switch (stage_num)
        {
            case 1: PreStagewarp("Screen_00"); break;
            case 2: PreStagewarp("Screen_02"); break;
            case 3: PreStagewarp("Screen_01"); break;
            case 4: PreStagewarp("Screen_03"); break;
            case 5: PreStagewarp("Screen_03"); break;
            case 6: PreStagewarp("Screen_00"); break;
            case 7: PreStagewarp("Screen_04"); break;
            case 8: PreStagewarp("Screen_03"); break;
            case 9: PreStagewarp("Screen_04"); break;
            case 10: PreStagewarp("Screen_01"); break;
            case 11: PreStagewarp("Screen_01"); break;
            case 12: PreStagewarp("Screen_08"); break;
            case 13: PreStagewarp("Screen_02"); break;
            case 14: PreStagewarp("Screen_01"); break;
            case 15: PreStagewarp("Screen_01"); break;
            case 16: PreStagewarp("Screen_01"); break;
            case 17: PreStagewarp("Screen_09"); break;
            case 18: PreStagewarp("Screen_01"); break;
            case 19: PreStagewarp("Screen_03"); break;
            case 20: PreStagewarp("Screen_01"); break;
            default: PreStagewarp("Screen_00"); break;
        }
    }

    #endregion

    #region ステージクリア演出
    /// <summary>
    ///　ステージ内でのクリア条件を満たした時のクリア表示
    /// </summary>
    public IEnumerator StageClear()
    {
        // The clear sequence locks everything, closes any open up-screens and shows the clear
        // effect before waiting.
        ChangeScreenLock(true);
        UpscreenClose();
        ClearShow(true);

        yield return new WaitForSeconds(fade_time);
        // After fade_time the clear button becomes clickable and its fade takes the same time.
        ClearFadeTime(fade_time);
    }

    /// <summary>
    /// シーン移動や演出のサーバーへのデータセーブや通知処理モードによるハート演出の文章のメニューを切り分け
    /// モード1の場合ハートなし
    /// </summary>
    public IEnumerator ShowJoint()
    {
        // Extra delay of 0.1 to 0.3 seconds, used only in mode 0.
        float random_wait = UnityEngine.Random.Range(0.1f, 0.3f);
        // Mode 0, the default, plays the clear effect backwards before the results; mode 1 only
        // waits wait_time; any other value goes straight to the results.
        int mode = PlayerPrefs.GetInt("clear_mode", 0);

        // Save and send are started before any waiting, so they happen in every mode.
        ActSaveGame();
        ActServerSend();
        AudioController.StopMusic(1f);

        if (mode == 0)
        {
            ClearShow(false);
            yield return new WaitForSeconds(fade_time + random_wait);
        }
        else if (mode == 1)
        {
            yield return new WaitForSeconds(wait_time);
        }

        // Reached in every mode once its wait is over.
        JointShow();
    }
    #endregion

    #region Common

    #region 画面移動に関わること

    /// <summary>
    /// 画面切り替え
    /// </summary>
    /// <param name="change"></param>
    protected void ChangeScreenLock(bool change)
    {
        // Stronger than ScreenLock: besides the blocker it hides both tool bars, and false brings
        // both back.
        screen.blocker.SetActive(change);
        ui.tool.top.obj.SetActive(!change);
        ui.tool.bottom.obj.SetActive(!change);
    }

    #endregion

    #region 引き出しに関わること

    /// <summary>
    /// 引き出しを開けたり閉じたり
    /// </summary>
    /// <param name="num"></param>
    protected void ClosetDrawers(int num)
    {
        // The target's state is read before every entry is closed, so a tap opens a closed drawer
        // and closes an open one, and at most one drawer is open at a time; for example, with
        // drawer 1 open, tapping 2 closes 1 and opens 2.
        bool temp = commons.cmn01_drawer_open[num].activeSelf;
        for (int i = 0; i < commons.cmn01_drawer_open.Length; i++)
        {
            commons.cmn01_drawer_open[i].SetActive(false);
        }

        if (temp == false)
        {
            AudioController.Play("slide");
            // The sound plays only when something opens; closing is silent.
            commons.cmn01_drawer_open[num].SetActive(true);
        }
    }
    #endregion

    #region キッチンに関わること

    /// <summary>
    /// 戸棚を開けたり閉じたり
    /// </summary>
    /// <param name="num"></param>
    protected void KitchenShelfs(int num)
    {
        // Same toggle as ClosetDrawers for the kitchen shelves, with at most one open.
        bool temp = commons.cmn03_shelf_open[num].activeSelf;
        for (int i = 0; i < commons.cmn03_shelf_open.Length; i++)
        {
            commons.cmn03_shelf_open[i].SetActive(false);
        }

        if (temp == false)
        {
            AudioController.Play("open");
            commons.cmn03_shelf_open[num].SetActive(true);
        }
    }

    /// <summary>
    /// 煮込み戸棚を開けたり閉じたり
    /// </summary>
    /// <param name="num"></param>
    protected void KitchenOvens(int num)
    {
        // Same toggle for the ovens; the sound depends on the index: 3 uses the refrigerator
        // sound, 2 the slide sound and 0 or 1 the door sound.
        bool temp = commons.cmn03_oven_open[num].activeSelf;
        for (int i = 0; i < commons.cmn03_oven_open.Length; i++)
        {
            commons.cmn03_oven_open[i].SetActive(false);
        }

        if (temp == false)
        {
            if (num == 3)
            {
                AudioController.Play("refrigerators");
            }
            else if(num == 2)
            {
                AudioController.Play("slide");
            }
            else
            {
                AudioController.Play("open");
            }
            commons.cmn03_oven_open[num].SetActive(true);
        }
    }

    /// <summary>
    /// シンク下の扉を開けたり閉じたり
    /// </summary>
    /// <param name="num"></param>
    protected void KitchenSinks(int num)
    {
        // Same toggle for the doors under the sink.
        bool temp = commons.cmn03_sink_open[num].activeSelf;
        for (int i = 0; i < commons.cmn03_sink_open.Length; i++)
        {
            commons.cmn03_sink_open[i].SetActive(false);
        }

        if (temp == false)
        {
            AudioController.Play("open");
            commons.cmn03_sink_open[num].SetActive(true);
        }
    }

    /// <summary>
    /// 冷蔵庫を開けたり閉じたり
    /// </summary>
    /// <param name="num"></param>
    protected void KitchenRefrigerators(int num)
    {
        // Same toggle for the refrigerators.
        bool temp = commons.cmn03_refrigerators_open[num].activeSelf;
        for (int i = 0; i < commons.cmn03_refrigerators_open.Length; i++)
        {
            commons.cmn03_refrigerators_open[i].SetActive(false);
        }

        if (temp == false)
        {
            AudioController.Play("refrigerators");
            commons.cmn03_refrigerators_open[num].SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 戸棚や引き出しをオフにしておく。引き出しor戸棚を開けた後そのままでも余裕があるならしなくてもいい。
    /// </summary>
    protected void CmnOpenReset()
    {
        // Closes every entry in all five groups; empty arrays are simply skipped.
        for (int i = 0; i < commons.cmn01_drawer_open.Length; i++)
        {
            commons.cmn01_drawer_open[i].SetActive(false);
        }

        for (int i = 0; i < commons.cmn03_shelf_open.Length; i++)
        {
            commons.cmn03_shelf_open[i].SetActive(false);
        }

        for (int i = 0; i < commons.cmn03_oven_open.Length; i++)
        {
            commons.cmn03_oven_open[i].SetActive(false);
        }

        for (int i = 0; i < commons.cmn03_sink_open.Length; i++)
        {
            commons.cmn03_sink_open[i].SetActive(false);
        }

        for (int i = 0; i < commons.cmn03_refrigerators_open.Length; i++)
        {
            commons.cmn03_refrigerators_open[i].SetActive(false);
        }
    }
    #endregion
}
