using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an exp Slider reference, assigned in the inspector.
/// </summary>
public class expSlider : MonoBehaviour
{
    public Slider exp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
