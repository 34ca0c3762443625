using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine stand-in's world and the game's statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, each time with a fresh world and save folder.</summary>
static class Host
{
    public static GameManager Manager { get { return Score.instance.GetComponent<GameManager>(); } }

    public static void StartMenu(params string[] savedObjectives)
    {
        Engine.Reset();
        GameManager.IsPlayingIntro = false;
        GameManager.PoopShootForce = 5;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Savefile save = new Savefile();
        save.achievementList.AddRange(savedObjectives);
        Savefile.Save(save);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step(2);
    }

    /// <summary>Loads a level without its intro, as Restart does.</summary>
    public static void StartLevel(int levelIndex = 0)
    {
        StartMenu();
        GameManager.NewLevel(levelIndex);
        GameManager.LoadLevel(levelIndex);
        Engine.Step(2);
    }

    /// <summary>Fires with Space and answers the new poop's collider.</summary>
    public static GameObject Fire()
    {
        Input.Press(KeyCode.Space);
        Engine.Step(1);
        return ColliderOf(GameManager.Poop);
    }

    public static GameObject ColliderOf(Component component)
    {
        return component.GetComponentInChildren<Collider>().gameObject;
    }

    public static GameObject Tagged(string tag)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.AddComponent<Collider>();
        return go;
    }

    /// <summary>A script on a new object whose fields are set before it wakes.</summary>
    public static T Add<T>(Action<T> setUp = null) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        setUp?.Invoke(script);
        go.SetActive(true);
        return script;
    }
}
