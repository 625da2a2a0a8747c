/*
 * Stage select screen: Start unlocks stage boxes from saved clear keys, then plays music and may
 * show an ad. PreSelect turns a button name into a stage number, and StageSelect fades out and
 * loads that stage's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class SelectManager : MonoBehaviour {
	[ SerializeField ] private GameObject[] stage_box;
	[ SerializeField ] private GameObject[] stage_clear;
	[ SerializeField ] private UI_Fade fade;
	bool mouse_over_flg = false;

	IEnumerator Start ( ) {

		if( Singleton<AdManager>.Instance != null ) {
			Singleton<AdManager>.Instance.Init();
		}
		stage_box[0].SetActive( true );
		// A saved key StageNo(i+1) marks that stage cleared: it shows its clear mark and unlocks
		// the next box if one exists. Only 24 keys are checked.
		for ( int i=0; i<24; i++ ) {
			if ( PlayerPrefs.HasKey ( "StageNo" + (i+1) ) ) {
				if ( i + 1 < stage_box.Length ) {
					stage_box[i+1].SetActive ( true );
				}
				stage_clear[i].SetActive ( true );
			}
		}

		yield return new WaitForSeconds(2f);
		AudioController.PlayMusic ( "select" );

		if ( AdManager.IsAd ) {
			Singleton<AdManager>.Instance.StageSelectAdShow();

		}
	}

	public void PreSelect ( GameObject obj ) {
		int stageNo = 0;
		int.TryParse ( obj.name.Replace("Select_", ""), out stageNo );

		// A MouseOver call just before this suppresses one selection, and the flag is reset either
		// way.
		if ( !mouse_over_flg ) {
			StartCoroutine ( "StageSelect" ,stageNo );
			AudioController.Play ( "select_stage" );
			AudioController.StopMusic(1);
		}
		mouse_over_flg = false;
		Debug.Log ( obj.name );
	}

	IEnumerator StageSelect ( int stage_num ) {
		// Example: stage 7 gives ten 0 and one 7, so Stage07 loads; a failed name parse leaves 0
		// and loads Stage00.
		int ten = stage_num / 10 % 10;
		int one = stage_num / 1 % 10;
		Debug.Log ( stage_num );
		yield return StartCoroutine ( fade.UIFadeOut ( 1.5f ) );
		SceneManager.LoadScene ( "Stage" + ten + one );
	}

	public void PreHome ( ) {
		StartCoroutine(GoHome());
		AudioController.Play ( "select_stage" );
		AudioController.StopMusic(1);
	}

	IEnumerator GoHome ( ) {
		yield return StartCoroutine ( fade.UIFadeOut ( 1.5f ) );
		SceneManager.LoadScene ( "Title" );
	}

	public void MouseOver ( ) {
		mouse_over_flg = true;
	}
}
