/*
 * Records a cleared stage on the device and reports it to the game server. StageSave writes a
 * PlayerPrefs flag keyed by stage number; ServerSend, run as a coroutine, checks the request once
 * per frame and logs success or the error message.
 */
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using GameExtention;

/// <summary>
/// ステージクリアの保存とサーバーへの送信
/// </summary>
public class ClearObj : MonoBehaviour
{
	/// <summary>
	/// One client is shared by every instance.
	/// </summary>
	static readonly HttpClient client = new HttpClient();

	/// <summary>
	/// クリアしたステージを保存（ステージセレクトが"StageNo"+番号で読む）
	/// </summary>
	public void StageSave()
	{
		PlayerPrefs.SetInt("StageNo" + GameManager.stage_num, 1);
	}

	/// <summary>
	/// クリアしたステージをサーバーへ送る
	/// </summary>
	public IEnumerator ServerSend()
	{
		Task<string> send = client.GetStringAsync(PublicMethod.StringBuild(ServerExamination.BaseURL, "/clear.php?stage=", GameManager.stage_num));
		while (!send.IsCompleted) yield return null;
		Debug.Log(send.IsCompletedSuccessfully ? "clear sent" : "clear not sent: " + send.Exception.InnerException.Message);
	}
}
