/*
 * Holds the user ID that DataBaseV2.CheckUserMaster writes; user_id reads it from the kept
 * instance.
 */
using UnityEngine;

public class UserIdManager : SingletonBase<UserIdManager> {
	//ユーザIDを格納する変数
	public string _StrUserId = string.Empty;
	//取得する時はこっち。
	public static string user_id
	{
		get {return SingletonBase<UserIdManager>.instance._StrUserId;}
	}
}
