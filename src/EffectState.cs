/// <summary>
/// Effect animations of a ball; Monster plays the clip named after the value.
/// </summary>
public enum EffectState
{
	NULL
}
