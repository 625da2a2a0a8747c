/*
 * Downloads a stage's hint texts from the game server, one key after another, in a coroutine that
 * checks each request once per frame; GetData reads whatever has arrived so far. Init clears
 * earlier texts first, so keys from a former stage vanish at once. A failed key is only logged and
 * stays absent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using GameExtention;

namespace EscapeSystem
{
	/// <summary>
	/// ステージのヒント文章をサーバーからダウンロードするクラス
	/// </summary>
	public class HintTextDL : MonoBehaviour
	{
		static readonly HttpClient client = new HttpClient();

		/// <summary>キーごとのヒント文章</summary>
		Dictionary<string, string> texts = new Dictionary<string, string>();

		/// <summary>
		/// ステージのヒント文章のダウンロードを始める
		/// </summary>
		public void Init(int sceneId, string[] paths)
		{
			this.texts.Clear();
			StartCoroutine(Download(sceneId, paths));
		}

		IEnumerator Download(int sceneId, string[] paths)
		{
			foreach (string path in paths)
			{
				// The key is escaped so that spaces or & in it stay inside the query value.
				Task<string> get = client.GetStringAsync(PublicMethod.StringBuild(ServerExamination.BaseURL, "/hinttext.php?stage=", sceneId, "&key=", System.Uri.EscapeDataString(path)));
				while (!get.IsCompleted) yield return null;
				if (get.IsCompletedSuccessfully) this.texts[path] = get.Result;
				else Debug.Log("hint not downloaded: " + path);
			}
		}

		/// <summary>
		/// キーのヒント文章（まだ無ければ空）
		/// </summary>
		public string GetData(string key)
		{
			string text;
			return this.texts.TryGetValue(key, out text) ? text : string.Empty;
		}
	}
}
