/// <summary>
/// Victory condition kinds; stage files give them as victory-condition-id numbers 1 to 6.
/// </summary>
public enum CONDITIONKIND
{
	SCORE = 1,
	COMBO,
	CLEARBIRD,
	TIMELIMIT,
	DEFEATBAD,
	SAVE
}
