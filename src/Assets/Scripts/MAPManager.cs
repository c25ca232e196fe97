/*
 * Holds map data for other code to set and read in two dictionaries, one for the whole map and one
 * for the current layer. The shared instance is found in the scene or created on demand and, once
 * Start has run, kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class MAPManager : MonoBehaviour
{
    static MAPManager s_Instance;
    public static MAPManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (MAPManager)) as MAPManager;
            }
            if (s_Instance == null)
            {
                GameObject go = new GameObject("MAPManager");
                s_Instance = go.AddComponent(typeof (MAPManager)) as MAPManager;
            }
            return s_Instance;
        }
    }

    void OnApplicatinQuit()
    {
        s_Instance = null;
    }
    
    public Dictionary<string, object> m_dtMAP = null;                 // 전체 MAP Information
    public Dictionary<string, object> m_dtMAPLayer = null;            // 현재 Layer Information

    void Awake()
    {
    }
	// Use this for initialization
	void Start ()
    {
        DontDestroyOnLoad(this);        
    }
    
    // Update is called once per frame
    void Update ()
    {
	}
}
