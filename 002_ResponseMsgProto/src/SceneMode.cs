public enum SceneMode
{
}
