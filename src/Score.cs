/*
 * Persistent singleton carrying score, money, objectives, bought upgrades and shared audio across
 * scene loads. It also lets Space advance from the "loader" and "controls" scenes to the next
 * build index.
 */
using System.Collections.Generic;
using UnityEngine;

public class Score : MonoBehaviour
{
    public static Score instance;

    private void Awake()
    {
        // Each new Score replaces the static reference; DontDestroyOnLoad keeps it alive across
        // scenes.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public int value = 0;
    public int money = 0;
    public string levelName;
    public List<string> achievements;
    public List<string> upgrades;

    public AudioSource buySound;
    public AudioSource secretSound;

    public AudioClip[] hitClips;
    public AudioClip[] yellsClips;

    public AudioClip GetHitClip()
    {
        // Range's int upper bound is exclusive, so any clip can be picked; an empty array throws.
        return hitClips[Random.Range(0, hitClips.Length)];
    }

    public AudioClip GetYellClip()
    {
        return yellsClips[Random.Range(0, yellsClips.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Application.loadedLevelName == "loader" || Application.loadedLevelName == "controls")
            {
                int nextIndex = Application.loadedLevel + 1;
                Application.LoadLevel(nextIndex);
            }
        }
    }

    void OnApplicationQuit()
    {
        Destroy(instance);
        instance = null;
    }
}
