/*
 * Result screen: ResultAnimation tweens the plane and title at 2 s, the ticket at 5 s and the
 * stamp at 6 s, then shows the review panel at 8 s. Closing the review shows the home and play
 * buttons. GoHome and GoSelect stop the music and call SceneMove, which fades out for 1.5 s and
 * then loads Title or StageSelect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ResultManager : MonoBehaviour {
	public	TweenPosition 	obj_plane;	// 飛行機のtweenポジション
	public	TweenPosition 	obj_title;	// モシゲームが終わったらのtweenポジション
	public	TweenPosition 	obj_ticket;	// 搭乗券のtweenポジション
	public	TweenScale		obj_stamp;	// スタンプのtweenスケール
	public	GameObject		review_obj;	// レビューのオブジェクト
	public	GameObject		result_btn_obj;// ホーム・遊びへ行くボタンの親オブジェ
	public	GameObject		asobi_btn_obj;// ホーム・遊びへ行くボタンの振動用の親オブジェ
	public  UI_Fade         fade;

	void Start ( ) {
		StartCoroutine(ResultAnimation());
	}

	public void GoHome ( ) {
		AudioController.Play("btn_imp");
		AudioController.StopMusic(1);
		StartCoroutine(SceneMove("title"));
	}
	public void GoSelect ( ) {
		AudioController.Play ( "btn_imp" );
		AudioController.StopMusic(1);
		StartCoroutine(SceneMove("select"));
	}

	public void ReviewClose ( ) { // レビュー画面のとじるボタン
		AudioController.Play ( "screen_up" );
		review_obj.SetActive(false);
		result_btn_obj.SetActive(true);
		asobi_btn_obj.SetActive(true);
	}

	public IEnumerator SceneMove ( string where ) {
		yield return StartCoroutine ( fade.UIFadeOut ( 1.5f ) );
		// Any other name still fades out but loads no scene.
		switch(where){
		case "select":
			SceneManager.LoadScene ( "StageSelect" );
			break;
		case "title":
			SceneManager.LoadScene ( "Title" );
			break;
		}
	}

	IEnumerator ResultAnimation ( ) {
		yield return new WaitForSeconds(2f);
		// それぞれのアニメーションを再生
		obj_plane.PlayForward();
		obj_title.PlayForward();
		yield return new WaitForSeconds(3f);
		obj_ticket.PlayForward();
		yield return new WaitForSeconds(1f);
		obj_stamp.PlayForward();
		yield return new WaitForSeconds(2f);
		review_obj.SetActive(true); // レビューを表示
	}
}
