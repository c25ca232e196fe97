/// <summary>
/// Four build states; a field left unset holds waite, whose value is zero.
/// </summary>
public enum BuildMode
{
	waite,
	working,
	WaitProcess,
	EndWork
}
