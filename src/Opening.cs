/*
 * Opening scene built on GameManager. Start does not run the base setup: it waits 2 s, plays
 * music, fades in, hides the screen blocker and shows the first text. Each Event_Opening call
 * shows ending_text[text_cnt] and advances the counter, and at 10 it stops the music and begins
 * the move to st01.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Opening : GameManager {
	public GameObject		opening_textbase;
	public GameObject		opening_label_01;
	UILabel					_label;

	[ TextArea ( 5, 5 ) ] 
	public string[]         ending_text;

	int text_cnt;

	protected override IEnumerator Start ( ) {
		_label = opening_label_01.GetComponent<UILabel>();

		yield return new WaitForSeconds(2f);
		AudioController.PlayMusic ( "opening" );
		yield return StartCoroutine ( fade.UIFadeIn ( 1.5f ) );
		fade.UIFadeOff ( );
		screen.blocker.SetActive ( false );
		opening_textbase.SetActive ( true );
		Event_Opening ( );
		if ( stage_num != 00 ) {
		}
	}

	public void Event_Opening ( ) {
		if ( text_cnt == 10 ) {
			AudioController.StopMusic(2);
			opening_label_01.SetActive ( false );
			StartCoroutine(SceneMove("st01"));
		}
		_label.text = ending_text[text_cnt];
		text_cnt++;
	}
}
