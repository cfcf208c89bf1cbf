/// <summary>
/// The states of a game, from START through TALK, RUN and PAUSE to END.
/// </summary>
public enum GameState
{
	START,
	TALK,
	RUN,
	RINGRUN,
	PAUSE,
	END
}
