/*
 * A popup label that removes itself when the animator's current layer-0 clip ends. SetText writes
 * to the Text on the animator's object, which is fetched in OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    public Animator anim;
    private Text displayText;
    private void OnEnable()
    {
        AnimatorClipInfo[] clipInfo = anim.GetCurrentAnimatorClipInfo(0);
        Destroy(gameObject, clipInfo[0].clip.length);

        displayText = anim.GetComponent<Text>();
    }

    public void SetText(string text)
    {
        displayText.text = text;
    }
}
