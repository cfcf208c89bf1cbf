/// <summary>
/// Ranking lists; the number is the QUERYFRIENDS type: 1 weekly (friends), 2 daily.
/// </summary>
public enum FriendMode
{
	PlayerFriend = 1,
	SportFriend = 2
}
