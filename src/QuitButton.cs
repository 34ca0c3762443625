/*
 * Plays the button sound, then asks GameManager to quit the game.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{

    public void Quit()
    {
        GameManager.PlayButtonSound();
        GameManager.GameQuit();
    }
}
