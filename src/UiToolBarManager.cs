/*
 * At Awake, finds the toolbar objects by name and places them for the current screen. The footer
 * banner base goes to the bottom centre of the main camera's view and the top toolbar to the top
 * centre. Both bottom anchors get a y pixel offset equal to the banner's bounds height plus the
 * saved toolpos or cursorpos offset. Start and Update are empty.
 */
using UnityEngine;

/* ===============UnityTolls-===============
* 
* name : UiToolBarManager
* detail : ツールバーを端末に合わせて位置調整する
* ver : 0.1
* date : 2014/11/07
*
* update : 2014/11/07
* version : 0.1
*/
public class UiToolBarManager : MonoBehaviour
{
	GameObject FooterBannerBase;
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;

	UIAnchor BottomToolBarAnchor;
	UIAnchor BottomCursorBarAnchor;

	void Awake ( ) 
	{
		// Each saved offset defaults to 0 when its key is absent.
		int ToolBarPosOffset = PlayerPrefs.GetInt ( "toolpos", 0 );
		int CursorBarPosOffset = PlayerPrefs.GetInt ( "cursorpos", 0 );

		BottomToolbar = GameObject.Find ( "BottomToolbar" );
		BottomCursorbar = GameObject.Find ( "BottomCursorbar" );
		TopToolBar = GameObject.Find ( "TopToolbar" );
		FooterBannerBase = GameObject.Find ( "FooterBannerBase" );

		BottomToolBarAnchor = GameObject.Find ( "BottomToolbarAnchor" ).GetComponent<UIAnchor> ();
		BottomCursorBarAnchor = GameObject.Find ( "BottomCursorbarAnchor" ).GetComponent<UIAnchor> ();

		// Screen y 0 is the bottom edge, so origin is the bottom centre in world space; the banner
		// keeps its own z.
		var origin = Camera.main.ScreenToWorldPoint ( 
			new Vector3 (
				Screen.width * 0.5f, // スクリーンの横幅の真ん中
				0f 
				) 
			);

		FooterBannerBase.transform.position = new Vector3 ( origin.x, origin.y, FooterBannerBase.transform.position.z );

		var point = Camera.main.ScreenToWorldPoint ( 
			new Vector3(
				Screen.width * 0.5f, // スクリーンの横幅の真ん中
				FooterBannerBase.GetComponent<tk2dSprite> ( ).GetUntrimmedBounds ( ).size.y * PlayerPrefs.GetFloat ( "WebDpiRatio" ) // テクスチャの配置基準点はスクリーンの真ん中だが、テクスチャ自体も他のテクスチャと配置位置を揃えるために半分を足さない
				) 
			);

		// Example: banner bounds spanning y -5 to -4.2 with toolpos 10 give an offset of 0.8 + 10
		// = 10.8.
		BottomToolBarAnchor.pixelOffset.y = FooterBannerBase.GetComponent<Renderer> ( ).bounds.max.y  - FooterBannerBase.GetComponent<Renderer> ( ).bounds.min.y + ToolBarPosOffset;
		BottomCursorBarAnchor.pixelOffset.y = FooterBannerBase.GetComponent<Renderer> ( ).bounds.max.y  - FooterBannerBase.GetComponent<Renderer> ( ).bounds.min.y + CursorBarPosOffset;

		var topOrigin = Camera.main.ScreenToWorldPoint ( 
			new Vector3 (
				Screen.width * 0.5f, // スクリーンの横幅の真ん中
				Screen.height // スクリーンの上端の座標を取る
				) 
			);

		TopToolBar.transform.position = new Vector3 ( topOrigin.x, topOrigin.y, TopToolBar.transform.position.z );

		Debug.Log ( FooterBannerBase.transform.localPosition );
	}

	// Use this for initialization
	void Start ( ) 
	{
	}
	
	// Update is called once per frame
	void Update ( )
	{
	}
}
