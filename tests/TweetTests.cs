/*
 * Posts a tweet from the title scene after Boot has run, then checks the text, the image file
 * chosen from the stage 1 bolt total, and the completed achievement.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TweetTests : GameTest {

	/// <summary>
	/// Saves the bolt count on stage 1, then builds a title scene with the objects the tweet uses
	/// and returns the poster.
	/// </summary>
	static MySNSConnect Sns (int bolts) {
		DataBaseV2 db = new DataBaseV2 ();
		Stage st = db.GetStage ("id", "1");
		st.Bolt = bolts;
		db.UpdateStage (st);
		MySNSConnect sns = null;
		Scene ("title", () => {
			New<GameServiceManager> ("GameServiceManager");
			sns = New<MySNSConnect> ("SNS");
		});
		return sns;
	}

	[Fact]
	public void TweetPostsTheBoltTotalAndTheProductPageWithTheTierImage () {
		Scene ("boot", Scenes.Boot);
		Sns (25).Tweet ();
		// With 25 bolts the text starts with the count and ends with the product page, and 25 / 20
		// + 1 = 2 picks twitter_2.png, which must exist.
		Assert.StartsWith ("ネジを25個", SNSConnecterManager.lastText);
		Assert.EndsWith (ProductManager.productPage, SNSConnecterManager.lastText);
		Assert.Equal (Path.Combine (Application.persistentDataPath, "twitter_2.png"), SNSConnecterManager.lastImagePath);
		Assert.True (File.Exists (SNSConnecterManager.lastImagePath));
		Assert.Equal (new[] { AchievmentEnum.e_8_つぶやきのロボ }, Find<GameServiceManager> ("GameServiceManager").completed);
	}

	[Fact]
	public void TweetImageFollowsTheBoltTiersAndTheTextGoesAloneWithoutAnImage () {
		Scene ("boot", Scenes.Boot);
		// 19 bolts give image 1, 20 give 2, 40 give 3 and 60 give 4.
		foreach (int bolts in new[] { 19, 20, 40, 60 }) {
			Sns (bolts).Tweet ();
			Assert.EndsWith ("twitter_" + (bolts / 20 + 1) + ".png", SNSConnecterManager.lastImagePath);
		}
		// With both asset paths moved, no image is found, so the image path is null and the text
		// is still sent.
		EngineHost.StreamingAssetsPath = Application.persistentDataPath + "/none";
		EngineHost.PersistentDataPath += "-empty";
		Sns (0).Tweet ();
		Assert.Null (SNSConnecterManager.lastImagePath);
		Assert.StartsWith ("ネジを0個", SNSConnecterManager.lastText);
	}
}
