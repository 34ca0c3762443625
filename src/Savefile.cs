/*
 * Holds persistent player data and stores it as XML at persistentDataPath/Saves/Savefile01.save.
 * Save overwrites the file with the given object. Load returns the stored data, or writes and
 * returns a fresh default save when the file is missing or cannot be parsed. The public fields are
 * what XmlSerializer writes, so adding or renaming one changes the file format.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

[System.Serializable]
public class Savefile
{
    public string name = "default";
    public string version = "v1";

    // Achieve-Data
    public List<string> achievementList = new List<string>();
    public List<string> secretList = new List<string>();

    //First Time
    public bool firstTime = true;

    public bool level01Intro;
    public bool level02Intro;
    public bool level03Intro;

    // Progress-Data
    public int level01HighScore;
    public int level02HighScore;
    public int level03HighScore;

    // Setting-Data
    public float masterVolume = 0.651f;
    public float musicVolume = 0.75f;
    public float sfxVolume = 1f;
    public float cameraSensitivity = 10f;

    /// <summary>
    /// Wipes objectives, secrets and high scores only; settings, intro flags and firstTime are
    /// kept.
    /// </summary>
    public void Clear()
    {
        achievementList.Clear();
        secretList.Clear();

        level01HighScore = 0;
        level02HighScore = 0;
        level03HighScore = 0;
    }

    public static void Save(Savefile saveFile)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Savefile));
        string savePath = Application.persistentDataPath + "/Saves/";
        string saveFilePath = savePath + "Savefile01.save";

        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }

        // FileMode.Create truncates any existing save before writing.
        FileStream file = new FileStream(saveFilePath, FileMode.Create, FileAccess.ReadWrite);
        serializer.Serialize(file, saveFile);
        file.Close();
    }

    public static Savefile Load()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Savefile));
        string savePath = Application.persistentDataPath + "/Saves/";
        string saveFilePath = savePath + "Savefile01.save";

        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }

        if (File.Exists(savePath + "Savefile01.save"))
        {
            FileStream file = File.Open(saveFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            Savefile save = null;
            try
            {
                // A malformed file makes XmlSerializer throw InvalidOperationException; it is
                // swallowed, so save stays null and the file is replaced with defaults below.
                save = serializer.Deserialize(file) as Savefile;
            }
            catch (System.InvalidOperationException)
            {
            }
            file.Close();

            if (save != null)
            {
                return save;
            }
        }

        Savefile newSavefile = new Savefile();
        Save(newSavefile);
        return newSavefile;
    }
}
