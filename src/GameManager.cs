using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lives on the persistent object of the first scene beside Score; the scripts reach it through
/// its static members. Objectives go to the save file, score and cash to Score.instance.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    private static Camera mainCamera;

    public static float KillZ = -100;
    public static bool IsPlayingIntro;
    public static PoopShooter2 Shooter;
    public static Poop2 Poop;
    public static int PoopShootForce = 5;
    public static bool UseMobileControls;

    public AudioSource buttonSound;
    public AudioSource cardClickSound;
    public AudioSource backSound;
    // Index 0 is the menu; levels use 1, 2 and 4.
    public AudioSource[] musicTracks;
    public Text jumpText;
    public TextMeshProUGUI scorePopupPrefab;
    public float comboTime = 2f;

    private Savefile save;
    private AchievementList achievementData;
    private int currentLevel;
    private int scoreMultiplier = 1;
    private float comboTimer;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        UseMobileControls = Application.isMobilePlatform;
        save = Savefile.Load();
        achievementData = Resources.Load<AchievementList>("AchievementList");
    }

    private void Update()
    {
        // The multiplier falls back to 1 once no hit came within comboTime.
        if (comboTimer > 0)
        {
            comboTimer -= Time.deltaTime;
            if (comboTimer <= 0)
            {
                scoreMultiplier = 1;
            }
        }
    }

    /// <summary>
    /// Setting it disables the previous camera and enables the new one, so Camera.main follows.
    /// </summary>
    public static Camera MainCamera
    {
        get { return mainCamera; }
        set
        {
            if (mainCamera != null)
            {
                mainCamera.enabled = false;
            }
            mainCamera = value;
            mainCamera.enabled = true;
        }
    }

    public static bool CompletedObjective(string keyName, bool isSecret = false)
    {
        return instance.save.achievementList.Contains(keyName);
    }

    public static void CompleteObjective(string keyName, bool isSecret = false)
    {
        if (CompletedObjective(keyName))
        {
            return;
        }
        instance.save.achievementList.Add(keyName);
        if (isSecret)
        {
            instance.save.secretList.Add(keyName);
            Score.instance.secretSound.Play();
        }
        Score.instance.achievements.Add(GetAchievementName(keyName));
        Savefile.Save(instance.save);
    }

    public static int GetNumCompletedToiletPapers()
    {
        return instance.save.achievementList.FindAll(key => key.Contains("toiletpaper")).Count;
    }

    public static string GetAchievementName(string keyName)
    {
        AchievementList.AchievementKey key = instance.achievementData.achievements.Find(k => k.keyName == keyName);
        return key == null ? string.Empty : key.text;
    }

    public static string[] GetAchievementListForLevel(string lvlPrefix)
    {
        List<AchievementList.AchievementKey> keys = instance.achievementData.achievements.FindAll(k => k.keyName.StartsWith(lvlPrefix));
        return keys.ConvertAll(k => k.keyName).ToArray();
    }

    /// <summary>
    /// Adds points times the multiplier, raises the multiplier, restarts the combo timer and shows
    /// a popup that is destroyed after a second.
    /// </summary>
    public static void AddScore(int points, Vector3 position, string text, float textSize)
    {
        Score.instance.value += points * instance.scoreMultiplier;
        instance.scoreMultiplier++;
        instance.comboTimer = instance.comboTime;

        TextMeshProUGUI popup = Instantiate(instance.scorePopupPrefab, position, Quaternion.identity);
        popup.text = text + " +" + points;
        popup.fontSize = textSize;
        Destroy(popup.gameObject, 1f);
    }

    public static int GetScore()
    {
        return Score.instance.value;
    }

    public static int GetScoreMultiplier()
    {
        return instance.scoreMultiplier;
    }

    public static void AddCash(int amount)
    {
        Score.instance.money += amount;
    }

    public static void NewLevel(int levelIndex)
    {
        instance.currentLevel = levelIndex;
        Score.instance.value = 0;
        instance.scoreMultiplier = 1;
    }

    public static int GetCurrentLevelIndex()
    {
        return instance.currentLevel;
    }

    /// <summary>
    /// Build index 0 is the menu, so level i is build index i + 1.
    /// </summary>
    public static void LoadLevel(int levelIndex)
    {
        SceneManager.LoadScene(levelIndex + 1);
    }

    public static void Restart()
    {
        NewLevel(instance.currentLevel);
        IsPlayingIntro = false;
        LoadLevel(instance.currentLevel);
    }

    public static void GoPoopSkip()
    {
        if (IsPlayingIntro)
        {
            IsPlayingIntro = false;
            LoadLevel(instance.currentLevel);
        }
    }

    public static void PoopShot()
    {
        Shooter.poopMeterAnimator.SetBool("visible", false);
    }

    public static void SetJumpText(string text)
    {
        instance.jumpText.text = text;
    }

    public static void FadeMusic(int trackIndex)
    {
        instance.StartCoroutine(instance.FadeTo(instance.musicTracks[trackIndex]));
    }

    /// <summary>
    /// Fades the playing track out and the new one in to the saved music volume over a second.
    /// </summary>
    private IEnumerator FadeTo(AudioSource track)
    {
        AudioSource playing = System.Array.Find(musicTracks, t => t.isPlaying && t != track);
        float startVolume = playing == null ? 0 : playing.volume;
        track.volume = 0;
        track.Play();
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            if (playing != null)
            {
                playing.volume = startVolume * (1 - t);
            }
            track.volume = save.musicVolume * t;
            yield return null;
        }
        if (playing != null)
        {
            playing.Stop();
        }
        track.volume = save.musicVolume;
    }

    public static void PlayButtonSound()
    {
        instance.buttonSound.Play();
    }

    public static void PlayCardClick()
    {
        instance.cardClickSound.Play();
    }

    public static void PlayBackSound()
    {
        instance.backSound.Play();
    }

    public static void Credits()
    {
        SceneManager.LoadScene("credits");
    }

    public static void GameQuit()
    {
        Application.Quit();
    }
}
