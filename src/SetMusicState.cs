/*
 * Binds a slider to the music volume: Start loads the saved value, and then each frame saves the
 * slider value and passes it to MusicManager, so dragging the slider takes effect at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMusicState : MonoBehaviour {

    Slider _slider;

    void Start()
    {
        _slider = GetComponent<Slider>();
        _slider.value = PlayerPrefsManager.GetMusicState();
    }

    // Update is called once per frame
    void Update ()
    {

        PlayerPrefsManager.SetMusicState(_slider.value);
        MusicManager.instance.ChangeVolume(_slider.value);
	}
}
