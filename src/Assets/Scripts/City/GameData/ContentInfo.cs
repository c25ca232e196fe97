/*
 * Base asset type for a purchasable content item, holding an id, a name, an integer price, a
 * description and a sprite. Each value is serialized for the Inspector and exposed through a
 * read-write property. ProductInfo extends it with product details.
 */
using UnityEngine;

public class ContentInfo : ScriptableObject
{
    [SerializeField]
    private int id;
    [SerializeField]
    private string gameName;
    [SerializeField]
    private int price;
    [SerializeField]
    private string description;
    [SerializeField]
    private Sprite image;

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public string GameName
    {
        get { return gameName; }
        set { gameName = value; }
    }

    public int Price
    {
        get { return price; }
        set { price = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public Sprite Image
    {
        get { return image; }
        set { image = value; }
    }
}
