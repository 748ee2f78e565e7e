/*
 * Spawns floating score labels on the UI canvas. Initialize must run first to find the object
 * named Canvas and load the popup prefab from Resources. CreateFloatingText then converts a world
 * position to screen coordinates and places the new label there.
 */
using UnityEngine;

public class FloatingTextController : MonoBehaviour
{
    private static FloatingText floatingText;
    private static GameObject canvas;
    public static void Initialize()
    {
        canvas = GameObject.Find("Canvas");
        floatingText = Resources.Load<FloatingText>("Prefabs/PopupTextParent");
    }

    public static void CreateFloatingText(string text, Transform location)
    {
        FloatingText instance = Instantiate(floatingText);
        Vector2 screenPosition = Camera.main.WorldToScreenPoint(location.position);
        instance.transform.SetParent(canvas.transform, false);
        instance.transform.position = screenPosition;
        instance.SetText(text);
        
    }
}
