/*
 * Extends ContentInfo with product details: a product name, a copy text, origin, ingredients, a
 * delivery cost, and several per-variant string and sprite arrays. All of these are serialized
 * asset fields behind read-write properties. SectorInfo lists these assets as its main products.
 */
using UnityEngine;

public class ProductInfo : ContentInfo
{
    [SerializeField]
    private string productName;
    [SerializeField]
    private string copyWrite;
    [SerializeField]
    private string origin;
    [SerializeField]
    private string ingredient;
    /// <summary>
    /// Kept as an integer, while the per-variant prices in sproduct_Price are strings.
    /// </summary>
    [SerializeField]
    private int delivertyCost;
    /// <summary>
    /// The option, code, price and image arrays are independent fields, and no code here checks
    /// that their lengths match. Readers must therefore bound each index by the length of the array
    /// they read.
    /// </summary>
    [SerializeField]
    private string[] sproduct_Option0;
    [SerializeField]
    private string[] sproduct_Option1;
    [SerializeField]
    private string[] sproduct_Option2;
    [SerializeField]
    private string[] sproduct_Code;
    [SerializeField]
    private string[] sproduct_Price;
    [SerializeField]
    private Sprite[] sproduct_Images;

    public string ProductName
    {
        get { return productName; }
        set { productName = value; }
    }

    public string CopyWrite
    {
        get { return copyWrite; }
        set { copyWrite = value; }
    }

    public string Origin
    {
        get { return origin; }
        set { origin = value; }
    }

    public string Ingredient
    {
        get { return ingredient; }
        set { ingredient = value; }
    }

    public int DelivertyCost
    {
        get { return delivertyCost; }
        set { delivertyCost = value; }
    }

    public string[] Sproduct_Option0
    {
        get { return sproduct_Option0; }
        set { sproduct_Option0 = value; }
    }

    public string[] Sproduct_Option1
    {
        get { return sproduct_Option1; }
        set { sproduct_Option1 = value; }
    }

    public string[] Sproduct_Option2
    {
        get { return sproduct_Option2; }
        set { sproduct_Option2 = value; }
    }

    public string[] Sproduct_Code
    {
        get { return sproduct_Code; }
        set { sproduct_Code = value; }
    }

    public string[] Sproduct_Price
    {
        get { return sproduct_Price; }
        set { sproduct_Price = value; }
    }

    public Sprite[] Sproduct_Images
    {
        get { return sproduct_Images; }
        set { sproduct_Images = value; }
    }
}
