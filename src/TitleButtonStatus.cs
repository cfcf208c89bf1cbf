/// <summary>
/// The two display states of a title button, with Choice as the default value 0.
/// </summary>
public enum TitleButtonStatus {
	
	Choice,Unchoice
	
}
