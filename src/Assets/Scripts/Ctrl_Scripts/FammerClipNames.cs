/// <summary>
/// The names are the clip names (UnitMoved.SetAniMothion plays fammer_clip.ToString()).
/// </summary>
public enum FammerClipNames
{
	Walk,
	Back_Walk,
	Rest,
	Breath,
	Dori
}
