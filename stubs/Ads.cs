// Stand-in for the ad service (ads, video ads, the banner and the act package): ads are on, as for
// a player who has not paid; each call prints what it would show.
using System;
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
	public static bool IsAd => true;

	public void Init() => Engine.Print("ad init");
	public void BannerShow(string name) => Engine.Print("ad show " + name);
	public void BannerHide(string name) => Engine.Print("ad hide " + name);
	public void RectangleShow(string name) => Engine.Print("ad show " + name);
	public void RectangleHide(string name) => Engine.Print("ad hide " + name);
	public void FullScreenAdShow() => Engine.Print("ad show full screen");
	public void StageSelectAdShow() => Engine.Print("ad show stage select");
}

public static class UnityAdsUtility
{
	static Action finished, skipped;

	public static void SetUnityAdsEventFinished(Action callback) => finished = callback;
	public static void SetUnityAdsEventSkipped(Action callback) => skipped = callback;

	/// <summary>The player finished or skipped a video.</summary>
	public static void VideoEnded(bool watched) => (watched ? finished : skipped)?.Invoke();
}

public class AdEscapeBaner : MonoBehaviour
{
	public void Show() => Engine.Print("ad show escape banner");
	public void Hide() => Engine.Print("ad hide escape banner");
}

public class ActPackage : MonoBehaviour
{
	/// <summary>Whether the service has a package to show.</summary>
	public bool display;

	public bool EnableDisplay() => display;
	public void LoadUniWebView() => Engine.Print("act package shown");
	public void Close() => Engine.Print("act package closed");
}
