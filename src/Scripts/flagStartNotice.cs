/*
 * A plain data class holding one date string, with no behavior.
 */
using UnityEngine;

public class flagStartNotice
{
	public string date;	
}
