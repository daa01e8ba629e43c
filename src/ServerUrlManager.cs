/// <summary>
/// Pages that the title opens.
/// </summary>
public static class ServerUrlManager {
	// 著作権表示
	public const string CopyRightUrl = "https://server.example/copyright/";
	// 利用規約
	public const string KiyakuUrl = "https://server.example/kiyaku/";
}
