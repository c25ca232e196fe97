/*
 * Holds one row of string fields: an ID, a name, a type, an appearance level, three buy prices,
 * start and end dates, a timer, description text, a goods price, three goods images, a
 * hidden-choice value and a total. The class is marked Serializable so Unity can store it, and it
 * has no logic of its own.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Base_Real_Recipe_Info
{
    /// <summary>
    /// Every field is a string that starts as string.Empty, so an unset column reads as empty
    /// rather than null. Numeric values such as the buy prices must be parsed before any
    /// arithmetic.
    /// </summary>
    public string Seq = string.Empty;
    public string RealRecipe_ID = string.Empty;
    public string RealRecipe_Name = string.Empty;
    public string RealRecipe_Type = string.Empty;
    public string RealRecipe_Apper_Level = string.Empty;

    public string RealRecipe_Buy_Coin = string.Empty;
    public string RealRecipe_Buy_Cash = string.Empty;
    public string RealRecipe_Buy_Heart = string.Empty;
    public string RealRecipe_Start_Date = string.Empty;
    public string RealRecipe_End_Date = string.Empty;
    public string RealRecipe_End_Timer = string.Empty;
    public string RealRecipe_Desc = string.Empty;
    public string RealRecipe_Goods_Desc = string.Empty;
    public string RealRecipe_Goods_Price = string.Empty;
    public string RealRecipe_Goods_Image1 = string.Empty;
    public string RealRecipe_Goods_Image2 = string.Empty;
    public string RealRecipe_Goods_Image3 = string.Empty;
    public string RealRecipe_Hidden_Choice = string.Empty;
    public string RealRecipe_Toral_Sales = string.Empty;
}
