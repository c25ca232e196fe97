/// <summary>
/// Holds two strings, url and uri, for one downloaded image.
/// </summary>
public class DownImages
{
	public string url;
	public string uri;
}
