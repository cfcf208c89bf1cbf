namespace Vallatix.Definition
{
	/// <summary>
	/// The servers the client keeps a connection to.
	/// </summary>
	public enum SERVER
	{
		LoginServer,
		GameServer
	}
}
