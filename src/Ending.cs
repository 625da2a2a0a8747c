/*
 * Runs the ending scene as a timed sequence. Start plays the title music and starts
 * Ending_Event_01, which fades in, tweens the opening line in and out, fades a character in and
 * shows the first dialogue line. Each dialogue tap goes to SerifuNext, which uses ending_event as
 * a shared step counter to pick the next line. Past the last step it hides the frame and runs
 * Ending_Event_02, which ends on the result view and its return menu; GoStart then fades out to
 * the Title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Ending : MonoBehaviour {
	public	GameObject	ending_obj;

	public	TweenAlpha	erika;
	public	TweenAlpha	start_serifu;	// start_serifu
	public	UILabel		start_serifu_label;// start_serifu
	/// <summary>
	/// Needs at least eight entries: indexes 0 to 6 are the dialogue steps and index 7 is the
	/// closing line used by Ending_Event_02.
	/// </summary>
	[ TextArea ( 5, 5 ) ] 
	public	string[]	ending_serifu;	// しせりふ

	public	GameObject	ending_serifu_frame;
	public	UILabel		ending_serifu_label;	// きんぐへセリフ

	/// <summary>
	/// Step counter shared by Ending_Event_01, SerifuNext and Ending_Event_02; it is 1 once the
	/// first line is shown.
	/// </summary>
	int					ending_event;

	public	TweenAlpha	result_obj;		// リストゥぷのオブジェクト
	public	GameObject	result_menu_obj;// もどるボタンののオブジェクト

	public  UI_Fade     fade;

	void Start ( ) {
		StartCoroutine(Ending_Event_01());
		AudioController.PlayMusic("title");
	}
	
	IEnumerator Ending_Event_01 ( ) {
		yield return new WaitForSeconds(2f);
		yield return StartCoroutine ( fade.UIFadeIn ( 1.5f ) );
		fade.UIFadeOff ( );

		yield return new WaitForSeconds(1f);
		start_serifu.PlayForward();

		yield return new WaitForSeconds(2f);
		start_serifu.PlayReverse();

		yield return new WaitForSeconds(2f);
		erika.PlayForward();

		yield return new WaitForSeconds(3f);
		ending_serifu_frame.SetActive(true);
		ending_serifu_label.text = ending_serifu[0];

		ending_event++;
	}
	IEnumerator Ending_Event_02 ( ) {

		erika.gameObject.SetActive(false);
		start_serifu_label.text = ending_serifu[7];

		yield return new WaitForSeconds(1f);
		start_serifu.PlayForward();
		yield return new WaitForSeconds(4f);
		AudioController.Play ( "bell" );
		start_serifu.PlayReverse();

		yield return new WaitForSeconds(2f);
		ending_obj.SetActive(false);
		result_obj.PlayForward();

		yield return new WaitForSeconds(3f);
		result_menu_obj.SetActive(true);

		ending_event++;
	}

	public void GoStart ( ) {
		AudioController.Play ( "select_stage" );
		AudioController.StopMusic(1);
		StartCoroutine(SceneMove("title"));
	}

	// ダイアログ次へ
	public void SerifuNext ( ) {
		// Example: after Ending_Event_01 the counter is 1, so the first tap shows ending_serifu[1]
		// and the increment below makes it 2; the tap at 7 reaches the else branch.
		if ( ending_event == 1 ) {
			ending_serifu_label.text = ending_serifu[1];
		}else if ( ending_event == 2 ) {
			ending_serifu_label.text = ending_serifu[2];
		}else if ( ending_event == 3 ) {
			ending_serifu_label.text = ending_serifu[3];
		}else if ( ending_event == 4 ) {
			ending_serifu_label.text = ending_serifu[4];
		}else if ( ending_event == 5 ) {
			ending_serifu_label.text = ending_serifu[5];
		}else if ( ending_event == 6 ) {
			ending_serifu_label.text = ending_serifu[6];
		}else {
			ending_serifu_frame.SetActive(false);
			StartCoroutine(Ending_Event_02());
		}

		ending_event++;
	}

	public IEnumerator SceneMove ( string where ) {

		fade.obj.GetComponent<Collider2D>().enabled	= true;

		yield return StartCoroutine ( fade.UIFadeOut ( 2.5f ) );

		switch(where){
		case "title":
			SceneManager.LoadScene ( "Title" );
			break;
		}
	}
}
