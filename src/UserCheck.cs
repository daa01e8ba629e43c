using UnityEngine;
using System.Diagnostics;

public class UserCheck : MonoBehaviour
{
	UserIdManager strUserId;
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
		
		GameObject UserIdManager = GameObject.Find("UserIdManager");
		strUserId = UserIdManager.GetComponent<UserIdManager>();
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
        if ( sw.ElapsedMilliseconds > waitTime || strUserId._StrUserId != string.Empty )
        {
            if( sw.ElapsedMilliseconds > waitTime )
            {
				messageManager.Show( MessageManager.MessageTag.TimeOut );
			}
			JumpNext();
		}
	}
}
