/// <summary>
/// Declares three touch values numbered from zero: empty, BtnGUI, GameObjaec.
/// </summary>
public enum TouchType
{
	empty,
	BtnGUI,
	GameObjaec
}
