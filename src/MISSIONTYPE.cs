/// <summary>
/// Mission goal kinds, numbered implicitly from BALLCLEAR as 0 to SCOREGET as 5.
/// </summary>
public enum MISSIONTYPE
{
	BALLCLEAR,
	BOSSKILLER,
	BALLLIMIT,
	COMBO,
	SPECIALCLEAR,
	SCOREGET,
}
