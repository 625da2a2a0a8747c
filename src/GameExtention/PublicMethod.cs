/*
 * Joins any values into one string through string.Concat; null parts add nothing.
 */
namespace GameExtention
{
	/// <summary>
	/// 共通のメソッド
	/// </summary>
	public static class PublicMethod
	{
		/// <summary>部品をつないで一つの文字列にする</summary>
		public static string StringBuild(params object[] parts)
		{
			return string.Concat(parts);
		}
	}
}
