/// <summary>
/// Five animation states, numbered zero to four in the declared order.
/// </summary>
public enum ui_AniType
{
	Die,
	Run_Front,
	Run_Back,
	Survival,
	Temp
}
