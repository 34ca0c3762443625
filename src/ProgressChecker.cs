/*
 * Shows one level's completion on a menu card. Awake fetches the level's objective ids by prefix.
 * UpdateProgress counts the completed ones into a percentage and sets the star and text. It then
 * calls UpdateLock, which swaps thumbnail and text depending on whether the previous level reached
 * 50%.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProgressChecker : MonoBehaviour
{
    public string lvlPrefix = "lvl1";
    public TextMeshProUGUI progressText;
    private string[] achievementList;
    public int progress = 0;
    public Image thumbnail;
    public Sprite[] thumbTextures;
    public Image star;
    public Sprite goldStarSprite;
    public Sprite darkStarSprite;
    /// <summary>
    /// Null means the level has no prerequisite and is never locked.
    /// </summary>
    public ProgressChecker prevLevel;

    private void Awake()
    {
        achievementList = GameManager.GetAchievementListForLevel(lvlPrefix);
    }

    public bool Locked
    {
        get
        {
            if (prevLevel != null && prevLevel.progress < 50)
            {
                return true;
            }
            return false;
        }
    }

    public void UpdateProgress()
    {
        //check to see lvl progress
        int finished = 0;
        for (int i = 0; i < achievementList.Length; i++)
        {
            if (GameManager.CompletedObjective(achievementList[i]))
            {
                finished++;
            }
        }

        // Rounded up: 1 of 3 objectives gives 33.3, shown as 34%.
        progress = Mathf.CeilToInt(finished / (float)achievementList.Length * 100);
        if (progress == 100)
        {
            star.sprite = goldStarSprite;
        }
        else
        {
            star.sprite = darkStarSprite;
        }

        progressText.text = progress.ToString() + "%";
        // Runs after the text is set, so a locked level's "Locked" replaces the percentage.
        UpdateLock();
    }

    public void UpdateLock()
    {
        if (prevLevel != null)
        {
            // Reads the previous checker's stored progress, so it reflects that level only after
            // its own UpdateProgress has run.
            if (prevLevel.progress < 50)
            {
                progressText.text = "Locked";
                // Index 1 is the locked thumbnail and index 0 the unlocked one.
                thumbnail.sprite = thumbTextures[1];
            }
            else
            {
                thumbnail.sprite = thumbTextures[0];
            }
        }
    }
}
