/// <summary>
/// Special ball states, where NULL is value 0 and so is the default of an unset field.
/// </summary>
public enum SpecialState {
	
	NULL,EAT,SHEILD,RUN,BOMB,SPECIAL
	
}
