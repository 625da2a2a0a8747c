/*
 * Gives the server's base address, read from the environment on every access.
 */
using System;

/// <summary>
/// ゲームサーバーの接続先
/// </summary>
public static class ServerExamination
{
	/// <summary>サーバーのアドレス。設定 GAME_SERVER_URL、無ければこのマシン</summary>
	public static string BaseURL
	{
		get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://localhost:8765"; }
	}
}
