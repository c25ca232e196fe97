using UnityEngine;
using UnityEngine.UI;

public class ui_option_slider_handle : MonoBehaviour {
    public  Slider slider;
    public Image img;

    void Start() {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The slider value becomes the handle alpha directly, so the slider should stay in 0..1.
        img.color = new Color(1f, 1f, 1f, slider.value);
    }

    
}
