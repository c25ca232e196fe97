/*
 * Asset describing one city sector: its ids and names, sprites for its icon, greeting and picture,
 * a description, its buildings, its main products, advertisement sprites and a ground position.
 * CityDataManager loads every instance from Resources and finds them by ID or SectorName.
 */
using UnityEngine;

public class SectorInfo : ScriptableObject
{
    /// <summary>
    /// Compared by GetSector, and if two assets share an id, the one earlier in the loaded list is
    /// returned.
    /// </summary>
    [SerializeField]
    private int id;
    /// <summary>
    /// GetSectorByName matches this with exact, case-sensitive string equality.
    /// </summary>
    [SerializeField]
    private string sectorName;
    [SerializeField]
    private string gameName;
    [SerializeField]
    private Sprite icon;
    [SerializeField]
    private Sprite hello;
    [SerializeField]
    private string description;
    [SerializeField]
    private Sprite image;
    [SerializeField]
    private BuildingInfo[] buildingsInfo;
    [SerializeField]
    private ProductInfo[] mainProducts;
    /// <summary>
    /// Plain sprites, unlike MyAdsInfo, which holds AdsPackageInfo entries.
    /// </summary>
    [SerializeField]
    private Sprite[] advertisements;
    [SerializeField]
    private Vector2 groundPos;

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public string SectorName
    {
        get { return sectorName; }
        set { sectorName = value; }
    }

    public string GameName
    {
        get { return gameName; }
        set { gameName = value; }
    }

    public Sprite Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    public Sprite Hello
    {
        get { return hello; }
        set { hello = value; }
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

    public BuildingInfo[] BuildingsInfo
    {
        get { return buildingsInfo; }
        set { buildingsInfo = value; }
    }

    public ProductInfo[] MainProducts
    {
        get { return mainProducts; }
        set { mainProducts = value; }
    }

    public Sprite[] Advertisements
    {
        get { return advertisements; }
        set { advertisements = value; }
    }

    public Vector2 GroundPos
    {
        get { return groundPos; }
        set { groundPos = value; }
    }
}
