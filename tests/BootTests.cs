using System.Threading;
using UnityEngine;
using Xunit;

public class BootTests : GameTest {

	[Fact]
	public void UserCheckHandsOnTheIdAndLoadsSplash () {
		Scene ("boot", Scenes.Boot);
		Assert.Equal ("1", UserIdManager.user_id);
		Assert.Equal (new[] { "Splash1" }, loads);
		Assert.NotNull (GameObject.Find ("UserIdManager"));
	}
}
