/*
 * Every frame, dims the missile button to 0.2 alpha when no missiles remain and shows it opaque
 * otherwise, and shows the info panel only while the stored missile-info value isn't 1 and
 * missiles remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissileButtonVisibility : MonoBehaviour
{
	#region Variabl

	Button button;
	private Color up;
	private Color down;
	[SerializeField]
	private GameObject infoPanel;
	#endregion

	void Awake() {
		button = GetComponent<Button>();
	}

	/// <summary>
	/// Both colors come from the button's starting Image color and differ only in alpha.
	/// </summary>
	void Start() {
		infoPanel.gameObject.SetActive(false);
		up = button.GetComponent<Image>().color;
		up.a = 1;
		down = button.GetComponent<Image>().color;
		down.a = 0.2f;
		CheckButton();
	}

	void Update()
	{
		CheckButton();
		
	}

	void CheckButton()
	{
		if(GameManager.Instance.Missiles == 0) 
		{
			button.GetComponent<Image>().color = down;
		}
		else
		{
			button.GetComponent<Image>().color = up;
		}
		CheckInfo();
	}

	void CheckInfo()
	{
		if(PlayerPrefsManager.GetMissileInfo() == 1) 
		{
			infoPanel.gameObject.SetActive(false);
		}
		else if(PlayerPrefsManager.GetMissileInfo() != 1 && GameManager.Instance.Missiles > 0)
		{
			infoPanel.gameObject.SetActive(true);
		}
		else
			infoPanel.gameObject.SetActive(false);

	}
	
}
