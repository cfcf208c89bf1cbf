/// <summary>
/// Boss kinds. LevelDebuger casts its moving/fixed/flash toolbar index to this, so MOVING is 0,
/// STANDING 1 and FLASHING 2.
/// </summary>
public enum BOSSTYPE
{
	MOVING,
	STANDING,
	FLASHING,
	TWEEN,
	BULL
}
