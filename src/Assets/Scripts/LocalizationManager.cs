using UnityEngine;
using System.Collections.Generic;

// The texts that ship with the build, in the device's language: Resources "Localization/<SystemLanguage>", one "key=value" a line.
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

	private Dictionary<string, string> texts = new Dictionary<string, string>();

	public void Load()
	{
		texts.Clear();

		TextAsset asset = Resources.Load("Localization/" + Application.systemLanguage.ToString()) as TextAsset;
		if (asset == null) return;

		foreach (string line in asset.text.Split('\n'))
		{
			int n = line.IndexOf('=');
			if (n > 0)
			{
				texts[line.Substring(0, n)] = line.Substring(n + 1).TrimEnd('\r');
			}
		}
	}
}
