/*
 * Runs a fade through the TweenColor on this object. UIFadeIn tweens from start_color to end_color
 * and UIFadeOut tweens the reverse. Both enable the collider, tween and sprite, wait for the
 * duration and then pass val to the callback. The colours default to opaque black and transparent
 * black; FadeColor changes them and FadeColorReset restores them before a fade starts. The
 * components stay on after a fade until UIFadeOff is called.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// フェード用のアルファ値を管理するクラス
/// </summary>
public class UI_Fade : MonoBehaviour
{
	/// <summary>フェードUIのオブジェクト</summary>
	public GameObject obj;



	#region 色
	/// <summary>最初の色</summary>
	Color start_color = new Color(0f, 0f, 0f, 1f);

	/// <summary>最後の色</summary>
	Color end_color = new Color(0f, 0f, 0f, 0f);
	#endregion



	#region フェード処理
	/// <summary>
	/// フェードのエフェクトが起動した時のColliderとコンポーネントを有効にする処理
	/// </summary>
	public void UIFadeOn()
	{
		// Every component is fetched from this same GameObject, so the collider, TweenColor and
		// UI2DSprite must all sit on it.
		GetComponent<Collider2D>().enabled = true;
		GetComponent<TweenColor>().enabled = true;
		GetComponent<UI2DSprite>().enabled = true;
	}

	/// <summary>
	/// フェードのエフェクトが終わった時のColliderとコンポーネントを無効にする処理
	/// </summary>
	public void UIFadeOff()
	{
		GetComponent<Collider2D>().enabled = false;
		GetComponent<TweenColor>().enabled = false;
		GetComponent<UI2DSprite>().enabled = false;
	}

	public IEnumerator UIFadeIn(float sec, Action<string> cb = null, string val = "")
	{
		TweenColor alpha = GetComponent<TweenColor>();
		alpha.from = this.start_color;
		alpha.to = this.end_color;
		alpha.duration = sec;
		// Rewinds the tween to its from colour before it is enabled, so a reused tween starts over
		// rather than carrying on from its end.
		alpha.ResetToBeginning();

		UIFadeOn();

		// Waits the same sec as the tween duration, so the callback runs when the fade's time is
		// up; WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds(sec);

		cb?.Invoke(val);
	}

	public IEnumerator UIFadeOut(float sec, Action<string> cb = null, string val = "")
	{
		TweenColor alpha = GetComponent<TweenColor>();
		alpha.from = this.end_color;
		alpha.to = this.start_color;
		alpha.duration = sec;
		alpha.ResetToBeginning();

		UIFadeOn();

		yield return new WaitForSeconds(sec);

		cb?.Invoke(val);
	}
	#endregion

	#region フェードの色変更
	/// <summary>
	/// フェードの色を変化させるメソッド
	/// </summary>
	/// <param name="_start"></param>
	/// <param name="_end"></param>
	public void FadeColor(Color _start, Color _end)
	{
		this.start_color = _start;
		this.end_color = _end;
	}

	/// <summary>
	/// フェードの色を変化させるメソッド2
	/// </summary>
	/// <param name="_color"></param>
	public void FadeColor(Color _color)
	{
		// Keeps the given RGB but forces the alpha. For example, red gives opaque red fading to
		// transparent red, and the input alpha is ignored.
		this.start_color = new Color(_color.r, _color.g, _color.b, 1);
		this.end_color = new Color(_color.r, _color.g, _color.b, 0);
	}

	/// <summary>
	/// フェードの色を元の色に戻すメソッド
	/// </summary>
	public void FadeColorReset()
	{
		this.start_color = new Color(0f, 0f, 0f, 1f);
		this.end_color = new Color(0f, 0f, 0f, 0f);
	}
	#endregion
}
