/*
 * Groups the slot numbers of one building ID with its install cap and a cash amount.
 */
using System.Collections.Generic;

public class BuildCountError
{
	public string id;
	public List<int> slotNos = new List<int>();
	public int Build_Max_Install_Count;
	public long reCash;
}
