/*
 * Drives the main menu, level select and score screen through animator bools and coroutines. Start
 * refreshes every ProgressChecker, and Play hides the menu and reveals the level cards one by one.
 * PickedLevel and Replay start the music and load a level after a one-second delay, while Back and
 * ShowLevelsAgain move between screens. loadingLevel blocks new picks while a load or card reveal
 * is under way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public List<Animator> levelAnimators;
    public bool loadingLevel = false;
    public Animator baseAnimator;
    public ProgressChecker[] progress;
    public GameObject scoreObject;
    public AudioSource levelSelectedSource;

    private void Start()
    {
        for (int i = 0; i < progress.Length; i++)
        {
            // Called in array order, so a checker's prevLevel is up to date only if it comes
            // earlier in the array.
            progress[i].UpdateProgress();
        }
    }

    public void Play()
    {
        baseAnimator.SetBool("ShowMenu", false);
        GameManager.PlayButtonSound();
        StartCoroutine("ShowLevels");
    }

    public IEnumerator ShowLevels()
    {
        yield return new WaitForSeconds(1f);
        baseAnimator.SetBool("ShowLevelSelect", true);
        foreach (Animator anim in levelAnimators)
        {
            // Cards appear 0.2 s apart after the one-second wait, each with a click sound.
            yield return new WaitForSeconds(0.2f);

            GameManager.PlayCardClick();
            anim.SetBool("ShowLevel", true);
        }

        // Cleared only after the last card shows, so picks during a reveal started by
        // ShowLevelsAgain are ignored.
        loadingLevel = false;
    }

    public void LoadScoreScreen()
    {
        baseAnimator.SetBool("ShowLevelSelect", false);
        baseAnimator.SetBool("ShowMenu", false);
        baseAnimator.SetBool("ShowScore", true);
        // Jumps the "Hide Menu" state on layer 0 to its end (normalized time 1) without playing it
        // through.
        baseAnimator.Play("Hide Menu", 0, 1);
        scoreObject.SetActive(true);
    }

    public void PickedLevel(int levelIndex)
    {
        GameManager.PlayButtonSound();
        if (!loadingLevel)
        {
            //check if level is unlocked
            if (progress[levelIndex].Locked == false || Application.isEditor)
            {
                // Reached only for an unlocked level, or for any level in the editor; the button
                // sound above plays even when the pick is ignored.
                levelSelectedSource.Play();
                // Hides every card except the chosen one.
                StartCoroutine("PickingLevels", levelIndex);
                loadingLevel = true;
                baseAnimator.SetBool("ShowLevelSelect", false);

                // Level 0 uses track 1, level 1 track 2 and level 2 track 4; any other index keeps
                // 0.
                int musicIndex = 0;
                if(levelIndex == 0)
                {
                    musicIndex = 1;
                }
                if (levelIndex == 1)
                {
                    musicIndex = 2;
                }
                if (levelIndex == 2)
                {
                    musicIndex = 4;
                }
                GameManager.NewLevel(levelIndex);
                GameManager.FadeMusic(musicIndex);
                StartCoroutine(LoadLevel(levelIndex));
            }
        }
    }

    public void ShowLevelsAgain()
    {
        GameManager.PlayBackSound();
        if (!loadingLevel)
        {
            loadingLevel = true;
            StartCoroutine(ShowLevels());
            baseAnimator.SetBool("ShowScore", false);
            scoreObject.GetComponent<Animator>().SetBool("visible", false);
        }
    }
    public void Replay()
    {
        GameManager.PlayButtonSound();
        if (!loadingLevel)
        {
            loadingLevel = true;
            // Reloads the level GameManager reports as current, with the same music mapping as
            // PickedLevel.
            int currentLevel = GameManager.GetCurrentLevelIndex();
            int musicIndex = 0;
            loadingLevel = true;
            baseAnimator.SetBool("ShowScore", false);
            scoreObject.GetComponent<Animator>().SetBool("visible", false);

            if (currentLevel == 0)
            {
                musicIndex = 1;
            }
            if (currentLevel == 1)
            {
                musicIndex = 2;
            }
            if (currentLevel == 2)
            {
                musicIndex = 4;
            }
            GameManager.NewLevel(currentLevel);
            GameManager.FadeMusic(musicIndex);
            StartCoroutine(LoadLevel(currentLevel));
        }
    }

    public IEnumerator LoadLevel(int levelIndex, bool playIntro = true)
    {
        yield return new WaitForSeconds(1f);
        // The flag is set before the load, so PoopShooter2.Start in the new scene reads it; both
        // callers use the default true.
        GameManager.IsPlayingIntro = playIntro;
        GameManager.LoadLevel(levelIndex);
    }

    public void Back()
    {
        GameManager.PlayBackSound();
        if (!loadingLevel)
        {
            // -1 matches no card, so every card is hidden, 0.2 s apart.
            StartCoroutine("PickingLevels", -1);
            StartCoroutine("ShowMainMenu");
        }
    }

    public IEnumerator ShowMainMenu()
    {
        baseAnimator.SetBool("ShowLevelSelect", false);
        yield return new WaitForSeconds(1.6f);

        baseAnimator.SetBool("ShowMenu", true);
    }

    public IEnumerator PickingLevels(int levelIndex)
    {
        //animate everything 1-by-1
        for (int i = 0; i < levelAnimators.Count; i++)
        {
            if (i != levelIndex)
            {
                yield return new WaitForSeconds(0.2f);
                levelAnimators[i].SetBool("ShowLevel", false);
            }
        }
    }
}
