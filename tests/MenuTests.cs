/*
 * Exercises the start menu: its timed animator flags, level cards, progress locking, scene
 * changes, quit and credits, and the save file round trip. Menu actions switch their flags only
 * after fixed numbers of steps, so the tests step the engine between calls and read animator
 * booleans.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayShowsTheLevelCardsOneAfterAnother()
    {
        Host.StartMenu();
        StartMenu menu = Scenes.Menu;
        menu.Play();
        Assert.False(menu.baseAnimator.GetBool("ShowMenu"));
        Assert.True(Host.Manager.buttonSound.isPlaying);
        // The level-select flag turns on at exactly step 50: it is false at 49 and true one step
        // later.
        Engine.Step(49);
        Assert.False(menu.baseAnimator.GetBool("ShowLevelSelect"));
        Engine.Step(1);
        Assert.True(menu.baseAnimator.GetBool("ShowLevelSelect"));
        Engine.Step(10);
        Assert.True(menu.levelAnimators[0].GetBool("ShowLevel"));
        Assert.False(menu.levelAnimators[1].GetBool("ShowLevel"));
        Assert.True(Host.Manager.cardClickSound.isPlaying);
        // Cards appear one after another. Card 0 is shown by step 60 while card 1 is still hidden,
        // and card 2 is shown by step 80.
        Engine.Step(20);
        Assert.True(menu.levelAnimators[2].GetBool("ShowLevel"));
    }

    [Fact]
    public void ProgressLocksTheLevelsAfterOneUnderHalfDone()
    {
        Host.StartMenu();
        ProgressChecker[] cards = Scenes.Menu.progress;
        // With nothing done, the first level reads 0%. Because it is under half done, both later
        // levels read "Locked".
        Assert.Equal(new[] { "0%", "Locked", "Locked" }, System.Array.ConvertAll(cards, c => c.progressText.text));
        Assert.Equal("dark star", cards[0].star.sprite.name);
        Assert.Equal("locked", cards[1].thumbnail.sprite.name);
    }

    [Fact]
    public void ProgressRoundsUpAndUnlocksAtHalf()
    {
        // Four lvl1 keys, two lvl2 keys and one lvl3 key give 100%, 50% and 34%. The last is that
        // level's share rounded up to a whole percent.
        Host.StartMenu("lvl1-musician", "lvl1-familydinner", "lvl1-statue", "lvl1-combo",
            "lvl2-toiletpaper1", "lvl2-score", "lvl3-derail");
        ProgressChecker[] cards = Scenes.Menu.progress;
        Assert.Equal(new[] { "100%", "50%", "34%" }, System.Array.ConvertAll(cards, c => c.progressText.text));
        Assert.Equal("gold star", cards[0].star.sprite.name);
        Assert.Equal("thumbnail", cards[2].thumbnail.sprite.name);
        // Exactly 50% on the second level is enough to unlock the third, so picking index 2 starts
        // loading.
        Scenes.Menu.PickedLevel(2);
        Assert.True(Scenes.Menu.loadingLevel);
    }

    [Fact]
    public void PickingALevelRefusesALockedOneAndLoadsAnOpenOne()
    {
        Host.StartMenu();
        StartMenu menu = Scenes.Menu;
        menu.Play();
        Engine.Step(90);
        // Index 1 is still locked, so the pick is refused: the menu scene stays and loadingLevel
        // stays false.
        menu.PickedLevel(1);
        Engine.Step(60);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.False(menu.loadingLevel);

        Score.instance.value = 70;
        menu.PickedLevel(0);
        // An open pick zeroes the score at once, before any scene change.
        Assert.Equal(0, Score.instance.value);
        Engine.Step(30);
        Assert.True(menu.levelAnimators[0].GetBool("ShowLevel"));
        Assert.False(menu.levelAnimators[2].GetBool("ShowLevel"));
        Assert.Equal("menu", Application.loadedLevelName);
        Engine.Step(30);
        // The level loads 60 steps after the pick, with the intro flag set and music track 1
        // playing at volume 0.75.
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.True(GameManager.IsPlayingIntro);
        AudioSource track = Host.Manager.musicTracks[1];
        Assert.True(track.isPlaying);
        Assert.Equal(0.75f, track.volume);
    }

    [Fact]
    public void BackScoreScreenLevelsAgainAndReplay()
    {
        Host.StartMenu();
        StartMenu menu = Scenes.Menu;
        menu.Play();
        Engine.Step(90);
        menu.Back();
        // Back hides the cards first; the main menu flag returns only after 40 more steps.
        Engine.Step(40);
        Assert.False(menu.levelAnimators[2].GetBool("ShowLevel"));
        Assert.False(menu.baseAnimator.GetBool("ShowMenu"));
        Engine.Step(40);
        Assert.True(menu.baseAnimator.GetBool("ShowMenu"));

        menu.LoadScoreScreen();
        Assert.True(menu.baseAnimator.GetBool("ShowScore"));
        Assert.True(menu.scoreObject.activeSelf);
        menu.ShowLevelsAgain();
        Assert.False(menu.baseAnimator.GetBool("ShowScore"));
        // loadingLevel stays true while the cards come back and clears once they are shown.
        Assert.True(menu.loadingLevel);
        Engine.Step(90);
        Assert.True(menu.levelAnimators[2].GetBool("ShowLevel"));
        Assert.False(menu.loadingLevel);

        menu.Replay();
        Engine.Step(60);
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.True(Host.Manager.musicTracks[1].isPlaying);
    }

    [Fact]
    public void QuitEndsTheApplicationAndCreditsLoadTheirScene()
    {
        Host.StartMenu();
        new GameObject("Credits").AddComponent<Credits>().ClickedCredits();
        Engine.Step(1);
        Assert.Equal("credits", Application.loadedLevelName);
        new GameObject("Quit").AddComponent<QuitButton>().Quit();
        // Quitting leaves no Score instance.
        Assert.True(Score.instance == null);
    }

    [Fact]
    public void SaveKeepsObjectivesSecretsAndSettings()
    {
        Host.StartMenu();
        Savefile save = Savefile.Load();
        save.achievementList.Add("lvl1-statue");
        save.secretList.Add("lvl1-musician");
        save.musicVolume = 0.2f;
        save.level01Intro = true;
        Savefile.Save(save);

        Savefile loaded = Savefile.Load();
        Assert.Equal(new[] { "lvl1-statue" }, loaded.achievementList);
        Assert.Equal(new[] { "lvl1-musician" }, loaded.secretList);
        // Clear empties only the two key lists; music volume and the intro flag survive it.
        loaded.Clear();
        Assert.Empty(loaded.achievementList);
        Assert.Empty(loaded.secretList);
        Assert.Equal(0.2f, loaded.musicVolume);
        Assert.True(loaded.level01Intro);
    }

    [Fact]
    public void MalformedSaveGivesAFreshDefault()
    {
        Host.StartMenu("lvl1-statue");
        // Truncated content overwrites the save that StartMenu wrote with lvl1-statue. Loading
        // must fall back to empty lists, and a second load must give the same result.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Saves", "Savefile01.save"), "<Savefile><achievementList>");
        Assert.Empty(Savefile.Load().achievementList);
        Assert.Empty(Savefile.Load().achievementList);
    }
}
