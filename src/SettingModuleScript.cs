/// <summary>
/// The settings panel (music and sound switches, change of user).
/// </summary>
public class SettingModuleScript : BaseModuleScript
{
	public override void Open()
	{
		gameObject.SetActive(true);
	}

	public override void Close()
	{
		gameObject.SetActive(false);
	}
}
