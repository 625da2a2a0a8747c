using UnityEngine;
using GameExtention;

public class HintManager : MonoBehaviour
{
    public NGUIWebview webview;

    public GameObject hint_obj;

    private string hint_url;

    private void Awake()
    {
        // The hint page URL includes the stage number and the ad state; it is built in Awake, so
        // it uses whatever stage_num was set when this object awoke.
        this.hint_url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php", "?os=", "android", "&stage=", GameManager.stage_num, "&adenable=", AdManager.IsAd ? "adon" : "adoff");
        this.webview.accessurl = this.hint_url;
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void HintOn()
    {
        this.hint_obj.SetActive(true);
        this.webview.Show();
    }

    public void HintOff()
    {
        this.hint_obj.SetActive(false);
        this.webview.Hide();
    }
}
