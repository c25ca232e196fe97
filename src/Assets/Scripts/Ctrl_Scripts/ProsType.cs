/// <summary>
/// Pros job kinds; None, at zero, is the default for unset fields.
/// </summary>
public enum ProsType
{
	None,
	Farmer,
	Engineer,
	Adventurer,
	Merchant
}
