using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Title screen controller: it sets up ads and the act package, plays the title music and fades
/// into the stage select screen or into the opening, which goes on to stage 1.
/// </summary>
public class TitleManager : MonoBehaviour {
	public ActPackage	actpackage;
	public AdEscapeBaner    adbanner;

	public GameObject     more_app;
	public TweenAlpha		title_label;	// タイトルデカールのTweenアルファ
	public TweenAlpha		btn_base;		// ボタンベースのTweenアルファ
	public GameObject		title_bubble;	// ゲーム ドン ボタン押した時に出るデカール
	public UI_Fade			fade;			// フェード
	public GameObject		act_base;

	// Use this for initialization
	IEnumerator Start ( ) {

		// Waiting one frame keeps a tap from the splash screen from landing on the title buttons.
		yield return null; // スプラッシュスキップ防止


		// The ad manager may be missing from the scene, so Init runs only if an instance exists.
		if (Singleton<AdManager> .		Instance != null) {
			Singleton<AdManager>.Instance.Init ();
		}

		bool ispackage = actpackage.EnableDisplay ();

		// If the package cannot display, its object is disabled so it never covers the title
		// screen.
		if ( ispackage == true )
		    actpackage.LoadUniWebView ();
		else 
			actpackage.gameObject.SetActive (false);

		AudioController.PlayMusic ("title");
	}

	// ゲームへ行くボタン
	public void GoStart ( ) {
		AudioController.Play ( "select_stage" );
		AudioController.StopMusic(1);
		adbanner.Hide();
		StartCoroutine(SceneMove("opening"));
	}
	// トロフィー・ゲームへ行くボタン
	public void GoSelect ( ) {
		AudioController.Play ( "select_stage" );
		AudioController.StopMusic(1);
		adbanner.Hide();
		StartCoroutine(SceneMove("select"));
	}
	// トロフィーボタン
	public void OpenTrophy ( ) {
		AudioController.Play ( "menu_open" );
		adbanner.Hide();
	}
	// トロフィー閉じるボタン
	public void CloseTrophy ( ) {
		AudioController.Play ( "menu_close" );
		adbanner.Show();
	}

	// アクトボタン
	public void ActClose ( ) {

		AudioController.Play ( "btn_close" );
		actpackage.Close ();
		actpackage.gameObject.SetActive (false);
		adbanner.Show();
	}

	/// <summary>
	/// Turning on the fade collider blocks further taps while the scene changes, so a button cannot
	/// start a second SceneMove.
	/// </summary>
	public IEnumerator SceneMove ( string where ) {

		fade.obj.GetComponent<Collider2D>().enabled	= true;
		title_label.PlayForward();
		btn_base.PlayForward();

		switch(where){
		case "select":
			yield return StartCoroutine ( fade.UIFadeOut ( 2.5f ) );
			SceneManager.LoadScene ( "StageSelect" );
			break;
		// The opening path shows the bubble and waits one second before the 2.5 s fade, then loads
		// the opening scene, which goes on to Stage01.
		case "opening":
			title_bubble.SetActive(true);
			AudioController.Play("bubble");
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine ( fade.UIFadeOut ( 2.5f ) );
			SceneManager.LoadScene ( "Opening" );
			break;
		}
	}
}
