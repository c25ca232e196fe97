// The texts that ship with the build: NetworkManager calls Load, and no script reads a text, so it loads none.
public class LocalizationManager
{
	private static LocalizationManager s_Instance = null;

	public static LocalizationManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new LocalizationManager();
			}
			return s_Instance;
		}
	}

	public void Load()
	{
	}
}
