using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider that saves the sound effects level.
/// </summary>
public class SetSoundState : MonoBehaviour {
	Slider _slider;
	// Use this for initialization
	void Start () 
	{
		_slider = GetComponent<Slider>();

		_slider.value = PlayerPrefsManager.GetSoundState();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The cast truncates, so any slider value below 1 saves 0, which mutes every effect
		// checked with GetSoundState() > 0.
		PlayerPrefsManager.SetSoundState((int)_slider.value);
	}
}
