/*
 * Holds one level row: Level_Count, Exp_Count, Max_Fatigue and a list of LevelUpUnlocks that
 * starts empty rather than null.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class Tbl_Base_LevelUp_Info
{
	public int Level_Count;
	public int Exp_Count;
	public int Max_Fatigue;
	public List<LevelUpUnlocks> Unlocks = new List<LevelUpUnlocks>();

	public Tbl_Base_LevelUp_Info()
	{
	}
}
