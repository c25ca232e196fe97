/// <summary>
/// SceneManager._SceneType is never assigned: its default (0) is the town.
/// </summary>
public enum SceneType
{
	Town
}
