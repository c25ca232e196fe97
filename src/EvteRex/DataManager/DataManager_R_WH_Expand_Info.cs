/*
 * Parses warehouse expansion levels from a dictionary of rows and answers questions about each
 * level. ParseJson must run first, because it builds the two lists that every getter reads. One
 * list holds each level's slot count and cash price, and the other holds running slot totals. For
 * an out-of-range level, each getter logs an error and returns 0.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class WH_Expand_Info
{
    public class Tbl_R_WH_Expand_Info
    {
        public int WH_Expand_Slot_Count = 0;
        public int WH_Expand_Cash_Price = 0;
    }
    /// <summary>
    /// Holds one entry per parsed row, in enumeration order, so the list index is the expansion
    /// level.
    /// </summary>
    List<Tbl_R_WH_Expand_Info> expand_Infos = new List<Tbl_R_WH_Expand_Info>();
    /// <summary>
    /// Holds prefix sums of slot counts, with one more entry than expand_Infos. For example, slot
    /// counts 5, 10 and 15 give 0, 5, 15 and 30.
    /// </summary>
    List<int> total_Expand_Count = new List<int>();

    /// <summary>
    /// Clears both lists first, so a second call replaces the data instead of appending to it. Each
    /// value must be a Dictionary&lt;string, object&gt;, or the cast throws. Empty input leaves no
    /// levels and a totals list holding only 0.
    /// </summary>
    public void ParseJson(Dictionary<string, object> jsonIn)
    {
        expand_Infos.Clear();
        total_Expand_Count.Clear();
        int totalCount = 0;
        foreach (var item in jsonIn)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)item.Value;

            Tbl_R_WH_Expand_Info info = new Tbl_R_WH_Expand_Info();
            info.WH_Expand_Slot_Count = DataManager.Instance.GetDictInt(data, "WH_Expand_Slot_Count");
            info.WH_Expand_Cash_Price = DataManager.Instance.GetDictInt(data, "WH_Expand_Cash_Price");

            // The total is recorded before this level's slots are added, so entry i counts the
            // slots of the levels below i.
            total_Expand_Count.Add(totalCount);
            totalCount += info.WH_Expand_Slot_Count;

            expand_Infos.Add(info);
        }

        // Appends the grand total, which GetTotalExpandValue(GetMaxExpandLevel()) returns.
        total_Expand_Count.Add(totalCount);
    }

    bool IsValidExpandLevel(int expandLevel)
    {
        if (expandLevel < 0 || expandLevel >= expand_Infos.Count)
        {
            Debug.LogError("WH_Expand_Info.ValidateExpandLevel() : expandLevel is not valid. level : " + expandLevel);
            return false;
        }
        return true;
    }

    public int GetNextCash(int expandLevel)
    {
        if (!IsValidExpandLevel(expandLevel))
            return 0;

        return expand_Infos[expandLevel].WH_Expand_Cash_Price;
    }

    public int GetNextExpandValue(int expandLevel)
    {
        if (!IsValidExpandLevel(expandLevel))
            return 0;

        return expand_Infos[expandLevel].WH_Expand_Slot_Count;
    }

    /// <summary>
    /// Checks bounds against total_Expand_Count, so it accepts one level more than GetNextCash
    /// does. With the three levels above, level 3 returns 30.
    /// </summary>
    public int GetTotalExpandValue(int expandLevel)
    {
        if (expandLevel < 0 || expandLevel >= total_Expand_Count.Count)
        {
            Debug.LogError("WH_Expand_Info.GetTotalExpandValue() : expandLevel is not valid. level : " + expandLevel);
            return 0;
        }

        return total_Expand_Count[expandLevel];
    }

    /// <summary>
    /// Returns the number of levels, which is one past the last index GetNextCash accepts.
    /// </summary>
    public int GetMaxExpandLevel()
    {
        return expand_Infos.Count;
    }
}
