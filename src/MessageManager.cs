/*
 * A singleton that maps each MessageTag name to a message string set in the Inspector. AwakeRun
 * fills the map once, and messages are shown by logging them to the console.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageManager : SingletonBase<MessageManager>
{

	// メッセージタグ
	public enum MessageTag
	{
		Error,
		TimeOut,
	}

	// メッセージ
	Dictionary<string, string> messageList = new Dictionary<string, string> ();

	// エラーメッセージ
	public string errorMessage = string.Empty;
	// 送信中表示メッセージ
	public string timeOutMessage = string.Empty;

	protected override void AwakeRun ()
	{
		base.AwakeRun ();

		// Keys are the enum names, so Show(MessageTag) finds each tag; the strings are captured at
		// Awake, so later changes to the public fields are not picked up.
		foreach (MessageTag m in System.Enum.GetValues(typeof(MessageTag))) {

			switch (m) {
			case MessageTag.Error:
				messageList.Add (m.ToString (), errorMessage);
			break;
			case MessageTag.TimeOut:
				messageList.Add (m.ToString (), timeOutMessage);
			break;
			}
		}
	}
	
	/// <summary>
	/// メッセージを画面に表示(スクリプトから呼び出し)
	/// </summary>
	public void Show (MessageTag message)
	{
		_ShowMessage (messageList [message.ToString ()]);
	}

	/// <summary>
	/// メッセージを画面に表示(スクリプトから呼び出し)
	/// </summary>
	public void Show (string message)
	{
		_ShowMessage (message);
	}

	/// <summary>
	/// メッセージを画面に表示
	/// </summary>
	private void _ShowMessage (string message)
	{
		//コンソールにメッセージを表示する
	    Debug.Log(message);
		Hide ();
	}

	/// <summary>
	/// 表示しているメッセージを削除
	/// </summary>
	public void Hide ()
	{
	}
}
