/*
 * Mirrors GameManager's shield power on a slider and on its child Text every frame. The maximum is
 * fixed to the power present at Start, so the bar begins full and drains.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldPowerSlider : MonoBehaviour {
    
    Slider slider;

    Text shieldValueText;

    void Awake () {
        slider = GetComponent<Slider>();
        shieldValueText = GetComponentInChildren<Text>();
	}

    void Start()
    {
        // Any later power above this starting value leaves the slider pinned at full, while the
        // text still shows the real number.
        slider.maxValue = GameManager.Instance.ShieldPower;
        slider.value = GameManager.Instance.ShieldPower;
    }
	
	void Update () {
        slider.value = GameManager.Instance.ShieldPower;
        shieldValueText.text = GameManager.Instance.ShieldPower.ToString();
	}
}
