/*
 * Highlights one button in a row of UI buttons. It resets every button to the size child 0 had at
 * Start and grows the chosen one by 40 units in each direction.
 */
using UnityEngine;

public class ButtonFunctions : MonoBehaviour
{
    Vector2 scaledSize = new Vector2(190f, 190f);
    Vector2 originalButtonSize;
    
    void Start()
    {
        originalButtonSize = transform.GetChild(0).GetComponent<RectTransform>().sizeDelta;
    }

    public void ScaleUp(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = originalButtonSize;
        }
        transform.GetChild(index).GetComponent<RectTransform>().sizeDelta = originalButtonSize + new Vector2(40f, 40f);
    }
}
