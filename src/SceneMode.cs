/// <summary>
/// Declares no members, so a SceneMode value holds only its underlying integer.
/// </summary>
public enum SceneMode
{
}
