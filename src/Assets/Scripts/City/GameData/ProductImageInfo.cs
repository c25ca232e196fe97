/*
 * Asset holding three separately serialized arrays of ids, names and sprites, and nothing here
 * ties their lengths or order together. CityDataManager loads one instance of it.
 */
using UnityEngine;

public class ProductImageInfo : ScriptableObject
{
    [SerializeField]
    private int[] id;
    [SerializeField]
    private string[] _name;
    [SerializeField]
    private Sprite[] image;

    public int [] Id
    {
        get { return id; }
        set { id = value; }
    }

    public string [] Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public Sprite [] Image
    {
        get { return image; }
        set { image = value; }
    }
}
