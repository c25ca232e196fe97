/// <summary>
/// Three long-press states, not, waite and okay, numbered zero to two.
/// </summary>
public enum LongButtonType
{
	not,
	waite,
	okay
}
