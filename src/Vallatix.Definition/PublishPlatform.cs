namespace Vallatix.Definition
{
	/// <summary>
	/// Publishing channels; goods.xml gives publish-platform 1 for ANDROIDYYB.
	/// </summary>
	public enum PublishPlatform
	{
		ANDROIDYYB = 1
	}
}
