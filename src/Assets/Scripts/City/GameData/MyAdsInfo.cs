/*
 * Asset holding an array of AdsPackageInfo entries, which Advs reads or replaces.
 */
using UnityEngine;

public class MyAdsInfo : ScriptableObject
{
    [SerializeField]
    private AdsPackageInfo[] advs;

    public AdsPackageInfo[] Advs
    {
        get
        {
            return advs;
        }
        set
        {
            advs = value;
        }
    }
}
