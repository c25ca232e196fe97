/*
 * Keeps a process-wide cache in static fields: every SectorInfo asset found under the Resources
 * path City/GameData/SectorInfo, plus one ProductImageInfo asset. LoadSectorData fills the cache
 * once. ClearSectorData empties the sector list so that a later load runs again. The lookups scan
 * the list linearly.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityDataManager
{
    public static List<SectorInfo> sectorList = new List<SectorInfo>();

    public static ProductImageInfo productImageList;

    private static bool isDatabaseLoaded = false;

    public static void LoadSectorData()
    {
        if (true == isDatabaseLoaded)
        {
            Debug.Log("CityDataManager is Already!");
            return;
        }

        // The flag is set before loading, so every repeat call returns early until ClearSectorData
        // resets it.
        isDatabaseLoaded = true;

        SectorInfo[] sectors = Resources.LoadAll<SectorInfo>("City/GameData/SectorInfo");

        foreach (SectorInfo sector in sectors)
        {
            // Skips an asset that is already in the list.
            if (false == sectorList.Contains(sector))
            {
                sectorList.Add(sector);
            }
        }

        productImageList = Resources.Load<ProductImageInfo>("City/GameData/ProductImages/ProductImageInfo");
    }

    /// <summary>
    /// Leaves productImageList as it is.
    /// </summary>
    public static void ClearSectorData()
    {
        isDatabaseLoaded = false;

        sectorList.Clear();
    }

    /// <summary>
    /// Unlike GetSectorByName, this does not trigger a load, so it returns null before
    /// LoadSectorData has run.
    /// </summary>
    public static SectorInfo GetSector(int id)
    {
        for (int i = 0; i < sectorList.Count; ++i)
        {
            if (sectorList[i].ID == id)
            {
                return sectorList[i];
            }
        }

        return null;
    }

    public static SectorInfo GetSectorByName(string name)
    {
        if (false == isDatabaseLoaded)
        {
            LoadSectorData();
        }

        for (int i = 0; i < sectorList.Count; ++i)
        {
            if (sectorList[i].SectorName == name)
            {
                return sectorList[i];
            }
        }

        return null;
    }

    public static int GetSectorCount()
    {
        return sectorList.Count;
    }
}
