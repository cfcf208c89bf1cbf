/// <summary>
/// MainSceneScript keeps a private field of this type and never uses it.
/// </summary>
public class Protocol
{
}
