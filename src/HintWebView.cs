using UnityEngine;
using GameExtention;

public class HintWebView : MonoBehaviour
{
    public NGUIWebview webview;

    public GameObject hint_obj;

    private string hint_url;

    public string __url { get { return this.hint_url; } }

    public void Init(int stage)
    {
        // The hint page URL includes the given stage number and the ad state.
        this.hint_url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php", "?os=", "android", "&stage=", stage, "&adenable=", AdManager.IsAd ? "adon" : "adoff");
        this.webview.accessurl = this.hint_url;
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void Show()
    {
        this.hint_obj.SetActive(true);
        this.webview.Show();
    }

    public void Hide()
    {
        this.hint_obj.SetActive(false);
        this.webview.Hide();
    }
}
