/// <summary>
/// Six movement states, with IDLE as the default value 0.
/// </summary>
public enum MonsterState
{
	IDLE,
	MOVING,
	FLYING,
	PUSHING,
	BACKING,
	RUNNING
}
