public class FileTool
{
	/// <summary>
	/// Has the platform's picture tool turn the GIF file at this path into a PNG.
	/// </summary>
	public static void GifConvertPNG(string filePath)
	{
		AndroidUtil.GiftConvertPng(filePath);
	}
}
