/*
 * Checks that a freshly booted session shows the logo scene first, then the login scene once
 * enough time has run.
 */
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void LogoSceneMovesToLoginSceneAfterHalfASecond()
		{
			Session.Boot();
			Assert.Equal("LogoScene", Session.Scene);
			Session.Run(0.4f);
			Assert.Equal("LogoScene", Session.Scene);
			// Total run time is now 0.6 seconds; at 0.4 seconds the scene had not yet changed.
			Session.Run(0.2f);
			Assert.Equal("LoginScene", Session.Scene);
		}
	}
}
