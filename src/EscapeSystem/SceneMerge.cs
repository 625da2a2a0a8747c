/*
 * Reads the active scene's name to give a stage number.
 */
using UnityEngine.SceneManagement;

namespace EscapeSystem
{
	/// <summary>
	/// シーンの情報
	/// </summary>
	public static class SceneMerge
	{
		/// <summary>今のシーンのステージ番号（"Stage07"なら7、ステージ以外は0）</summary>
		public static int GetActiveSceneID()
		{
			string name = SceneManager.GetActiveScene().name;
			int id;
			// "StageSelect" also starts with Stage, but "Select" fails TryParse, so it gives 0.
			return name.StartsWith("Stage") && int.TryParse(name.Substring(5), out id) ? id : 0;
		}
	}
}
