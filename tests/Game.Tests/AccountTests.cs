using Xunit;

namespace Game.Tests
{
	public class AccountTests
	{
		// J2: guest log-in through LoginServer's chain (AUTH, LOGIN, QUERYRANK, QUERYFRIENDS).
		[Fact]
		public void GuestLogInLoadsTheServersProfile()
		{
			Session.Boot();
			Session.Until(() => Session.Scene == "LoginScene", 1, "LoginScene");
			Session.Do("click DeviceButton");
			Session.Do("call Dialog OK");
			Session.Until(() => Player.Instance.Init && RankInfoMgr.playerFriendsInfo != null, 10, "log-in");
			Assert.Equal(1000, Player.Instance.Gold);
			Assert.Equal(20, Player.Instance.Diamond);
			Assert.Contains(Player.Instance.PlayerCannonList, c => c.CannonId == 1);
			Assert.NotNull(ScoreRankInfoMgr.playerRankInfos);
			Assert.True(Session.Script<EnterButton>().gameObject.activeSelf);
		}
	}
}
