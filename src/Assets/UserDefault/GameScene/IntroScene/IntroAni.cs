using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives an intro object's size from a loading slider so it grows as loading progresses.
/// </summary>
public class IntroAni : MonoBehaviour
{
    public Slider loading;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scale is uniform on all axes; a slider value of 0 collapses the object, 1 gives unit
        // scale.
        transform.localScale = new Vector3(loading.value, loading.value, loading.value);
    }
}
