/*
 * Colors the label green while its exact text is in Score.instance.achievements and restores
 * oldColor otherwise; the label text serves as the lookup key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Secret : MonoBehaviour
{
    public Text secretText;
    public Color oldColor;

    private void Update()
    {
        if (Score.instance.achievements.Contains(secretText.text))
        {
            secretText.color = Color.green;
        }
        else
        {
            secretText.color = oldColor;
        }
    }
}
