/*
 * Shows hint text inside a scroll view, with the text coming from HintTextDL for the active
 * scene's ID. Init hides the panel and the editor button, then passes the scene ID and paths to
 * HintTextDL.Init. TextUpdate later fetches text by key and assigns it to Text. The Text setter
 * resizes the label and either centres short text or pins long text to the top. When dlflag is
 * OFF, both Init and TextUpdate return at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EscapeSystem;

namespace UI
{
	public class UIHintView : MonoBehaviour
	{
		[SerializeField]
		private DLFlag dlflag;

		public bool IsActive
		{
			get { return this.body.activeSelf; }
			// Setting switches both the body and the text label, while getting reads only body.
			set { body.SetActive (value); textlabel.gameObject.SetActive (value); }
		}

		[SerializeField]
		private UIButton editor_button;

		public bool IsEditorButton
		{
			get { return editor_button.isEnabled; }
			set { editor_button.isEnabled = value; }
		}

		[SerializeField]
		private GameObject					body;
		[SerializeField]
		private UIScrollView				scrollview;
		[SerializeField]
		private UIScrollBar					scrollbar;
		[SerializeField]
		private UICenterOnChild				center;
		[SerializeField]
		private UILabel 					textlabel;
		[SerializeField]
		private UILabel 					infolabel;
		[SerializeField]
		private HintTextDL					hinttextdl;

		protected int stageid;
		protected Dictionary<string, string> datas = new Dictionary<string, string>();

		public string Text
		{
			get { return this.textlabel.text; }
			set
			{ 
				textlabel.text = value;
				// ResizeHeight lets the label grow to fit the text, so its height can be compared
				// with the scroll view's visible height below.
				textlabel.overflowMethod = UILabel.Overflow.ResizeHeight;
				textlabel.ResizeCollider();

				// Text shorter than the view is centred and snapped with UICenterOnChild. Longer
				// text turns centring off and starts from the top so it can be scrolled.
				if (scrollview.panel.GetViewSize().y > textlabel.height) {
					this.center.enabled = true;
					scrollview.contentPivot = UIWidget.Pivot.Center;
					scrollview.ResetPosition ();
					this.center.Recenter ();
				}
				else {
					this.center.enabled = false;
					scrollview.contentPivot = UIWidget.Pivot.Top;
					scrollview.ResetPosition ();
				}
			}
		}

		public string InfoLabel
		{
			// Returns "None" and ignores writes when no info label is assigned.
			get { return infolabel != null ? infolabel.text : "None"; }
			set { if(infolabel != null) infolabel.text = value; }
		}

		public void Init(params string[] paths)
		{
			if(this.dlflag == DLFlag.OFF)
				return;

			this.stageid = SceneMerge.GetActiveSceneID();

			if(this.IsActive) this.IsActive = false;

			this.editor_button.gameObject.SetActive(false);
			this.hinttextdl.Init(SceneMerge.GetActiveSceneID(), paths.ToArray());
		}

		public void TextUpdate(string key)
		{
			if(this.dlflag == DLFlag.OFF)
				return;
			
			Debug.Log ("key-------------->" + key);

			this.Text = hinttextdl.GetData(key);
		}

		/// <summary>
		/// ON is the first member and so the default value, which means a field never set in the
		/// inspector keeps loading on.
		/// </summary>
		private enum DLFlag
		{
			ON,
			OFF,
		}
	}
}
