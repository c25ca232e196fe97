/// <summary>
/// Five game modes in declared order, with IDLE at zero.
/// </summary>
public enum GameModeInfo
{
	IDLE,
	GAMING,
	MENU,
	MOVED,
	BUILDING
}
