/*
 * Starts a user master check coroutine, then waits for UserIdManager to hold a user id, loading
 * the Splash1 scene as soon as one appears or after 3000 ms, with a timeout message in the latter
 * case.
 */
using UnityEngine;
using System.Diagnostics;

public class UserCheck : MonoBehaviour
{
	UserIdManager userIdManager;
	MessageManager messageManager;
	string usrId;
	string defaultId = "0";
	Stopwatch sw = new Stopwatch();
	int waitTime = 3000;
	
	// Use this for initialization
	void Start ()
	{
		DataBaseV2 dB = new DataBaseV2();
		StartCoroutine( dB.CheckUserMaster() );
		
		GameObject userIdManagerObj = GameObject.Find("UserIdManager");
		userIdManager = userIdManagerObj.GetComponent<UserIdManager>();
		messageManager = GameObject.Find("MessageManager").GetComponent<MessageManager>();
		sw.Start();
	}
	
	void Awake()
    {
	}
	
	void JumpNext()
	{	
		Application.LoadLevel("Splash1");
	}
	
	void Update()
	{
        // Once past 3000 ms the timeout message is shown even if an id has also arrived, because
        // elapsed time is checked on its own.
        if ( sw.ElapsedMilliseconds > waitTime || userIdManager._StrUserId != string.Empty )
        {
            if( sw.ElapsedMilliseconds > waitTime )
            {
				messageManager.Show( MessageManager.MessageTag.TimeOut );
			}
			JumpNext();
		}
	}
}
