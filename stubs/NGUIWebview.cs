// Stand-in for the web view (a device): prints the address it would show.
using UnityEngine;

public class NGUIWebview : MonoBehaviour
{
	public string accessurl;

	public void Show() => Engine.Print("web view " + accessurl);
	public void Hide() => Engine.Print("web view closed");
}
