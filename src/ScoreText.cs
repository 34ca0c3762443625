/*
 * Rewrites the label each frame from Score.instance, showing money when isMoney is set and score
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour
{
    public bool isMoney;
    public Text scoreText;

    // Update is called once per frame
    void Update()
    {
        if (!isMoney)
        {
            scoreText.text = "Score: " + Score.instance.value.ToString();
        }
        else
        {
            scoreText.text = "Money: " + Score.instance.money.ToString();
        }
    }
}
