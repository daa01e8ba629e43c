/*
 * Builds a Twitter post reporting the total bolt count from DataBaseV2 and picks one of four
 * images by that count. It copies the image from StreamingAssets to persistent storage when
 * needed, then posts with the image if the file exists or as text only otherwise. Last, it
 * completes an achievement.
 */
using UnityEngine;
using System.IO;

public class MySNSConnect : MonoBehaviour {

	private string url;
	private string fixed_content_1 = "ネジを";
	private string fixed_content_2 = "個集めたよ！ 転がるアクションパズル「からくりコロリ」 #ちょゲつく #からくりコロリ ";
	private string fixed_content_3 = ProductManager.productPage;
	private string format = "https://twitter.com/intent/tweet?&text={0}";

	// Use this for initialization
	void Start () {
	}

	public void Tweet()
	{
		var mydb = new DataBaseV2();

		// contentの取得
		int bolt = mydb.GetAllBoltCount();
		mydb.Close();

		//デフォルトコンテンツ
		string content = fixed_content_1 + bolt + fixed_content_2 + fixed_content_3;
		// The whole text is URL-escaped into the tweet intent URL stored in url.
		url = string.Format(format, WWW.EscapeURL(content));
		
		//画像を表示するためファイルに書き出す(ブラウザに添付する手段は用意されてない)
		//Need to have ROM/SDacess permission.
		
		// 保存するファイルの決定
		string fileName = "twitter_1.png";
		// Thresholds step by 20: for example, 35 bolts gives twitter_2.png, and 60 or more gives
		// twitter_4.png.
		if (bolt < 20)
		{
			fileName= "twitter_1.png";
		}
		else if(bolt < 40)
		{
			fileName= "twitter_2.png";	
		}
		else if(bolt < 60)
		{
			fileName= "twitter_3.png";	
		}
		else
		{
			fileName= "twitter_4.png";	
		}
		
		string path2save = System.IO.Path.Combine(Application.persistentDataPath, fileName);
		
		string pathOfOriginal = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
		
		if (!System.IO.File.Exists(path2save))
		{    //指定したpersistentDataPathにファイルがなかったら新規で書き出す
			
			// A path containing :// must be read through WWW, which this method waits on
			// synchronously; on an error no copy is written, and the post falls back to text.
			if (pathOfOriginal.Contains("://")) //相対パスだったら
			{    //WWW class can help here
				WWW www = new WWW(pathOfOriginal);
				while (!www.isDone) { }
				if (string.IsNullOrEmpty(www.error))
				{
					File.WriteAllBytes(path2save, www.bytes);
				}
			}
			else if (System.IO.File.Exists(pathOfOriginal))  //絶対パスだったら
			{
				System.IO.File.Copy(pathOfOriginal, path2save, true);
			}
		}

		if (System.IO.File.Exists(path2save))
		{
			SNSConnecterManager.TwitterPostWithImage(content, path2save);
		}
		else
		{
			SNSConnecterManager.TwitterPost(content);
		}

		GameServiceManager gameServiceManager = GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>();
		gameServiceManager.Complete(AchievmentEnum.e_8_つぶやきのロボ);
	}
}
