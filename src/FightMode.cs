/// <summary>
/// The two modes a fight can be played in: SOLO or PK.
/// </summary>
public enum FightMode
{
	SOLO,
	PK
}
