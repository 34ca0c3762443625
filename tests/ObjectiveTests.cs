/*
 * Checks how objectives complete and pay: poop-triggered achievements, toilet-paper sets, the
 * statue and hole-in-one thresholds, combo and score goals, duck and dinner counters, the
 * roller-coaster derail and achievement list rows. Results are read back through
 * GameManager.CompletedObjective, the reloaded save's achievement and secret lists,
 * Score.instance.money, and sound or text state. Repeated hits throughout show that each objective
 * pays only once.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ObjectiveTests
{
    /// <summary>
    /// Creates an Achievement on a new object through Host.Add, setting its key and flags in the
    /// lambda.
    /// </summary>
    static Achievement NewAchievement(string key, bool isSecret, bool isToiletPaper = false)
    {
        return Host.Add<Achievement>(a =>
        {
            a.achievementKeyName = key;
            a.isSecret = isSecret;
            a.isToiletPaper = isToiletPaper;
        });
    }

    [Fact]
    public void AchievementsCompleteOncePerKeyAndSecretsAreKeptApart()
    {
        Host.StartLevel();
        GameObject poop = Host.Tagged("Poop");
        // Only the poop counts: a Person-tagged object triggering the achievement leaves it
        // incomplete.
        Physics.Trigger(NewAchievement("lvl1-statue", false).gameObject, Host.Tagged("Person"));
        Assert.False(GameManager.CompletedObjective("lvl1-statue"));
        Physics.Trigger(NewAchievement("lvl1-statue", false).gameObject, poop);
        // A non-secret completion does not play the secret sound.
        Assert.False(Score.instance.secretSound.isPlaying);
        Achievement secret = NewAchievement("lvl3-holeinone", true);
        Physics.Collide(secret.gameObject, poop, Vector3.zero);
        // The second collision with the same secret is a repeat, so the save lists lvl3-holeinone
        // once, and it alone is in the secret list.
        Physics.Collide(secret.gameObject, poop, Vector3.zero);
        Assert.True(Score.instance.secretSound.isPlaying);

        Savefile save = Savefile.Load();
        Assert.Equal(new[] { "lvl1-statue", "lvl3-holeinone" }, save.achievementList);
        Assert.Equal(new[] { "lvl3-holeinone" }, save.secretList);
        // Score keeps display names in completion order, not keys.
        Assert.Equal(new List<string> { "Topple the Statue", "Hole in One" }, Score.instance.achievements);
        // With disableIfCompleted set and the key already done, the object is deactivated as soon
        // as it is added.
        Achievement done = Host.Add<Achievement>(a => { a.achievementKeyName = "lvl1-statue"; a.disableIfCompleted = true; });
        Assert.False(done.gameObject.activeSelf);
    }

    [Fact]
    public void TheThirdToiletPaperPaysOnce()
    {
        Host.StartLevel(1);
        GameObject poop = Host.Tagged("Poop");
        Achievement[] papers = new Achievement[3];
        for (int i = 0; i < 3; i++)
        {
            papers[i] = NewAchievement("lvl2-toiletpaper" + (i + 1), false, true);
        }
        // The first two papers are each hit twice, yet only two completions count and nothing is
        // paid.
        foreach (int i in new[] { 0, 0, 1, 1 })
        {
            Physics.Trigger(papers[i].gameObject, poop);
        }
        Assert.Equal(2, GameManager.GetNumCompletedToiletPapers());
        Assert.Equal(0, Score.instance.money);
        Physics.Trigger(papers[2].gameObject, poop);
        // The third distinct paper pays one unit, and its repeat hit pays nothing more.
        Physics.Trigger(papers[2].gameObject, poop);
        Assert.Equal(3, GameManager.GetNumCompletedToiletPapers());
        Assert.Equal(1, Score.instance.money);
    }

    [Fact]
    public void StatueAndHoleInOneNeedTheirThresholds()
    {
        Host.StartLevel();
        Statue statue = Scenes.Statue;
        statue.transform.position = new Vector3(0, -0.2f, 0);
        Engine.Step(1);
        Assert.False(GameManager.CompletedObjective("lvl1-statue"));
        // At y -0.2 the statue is not counted as toppled; at -0.3 it is.
        statue.transform.position = new Vector3(0, -0.3f, 0);
        Engine.Step(1);
        Assert.True(GameManager.CompletedObjective("lvl1-statue"));

        HoleInOne hole = Host.Add<HoleInOne>(h => h.achievementKeyName = "lvl3-holeinone");
        GameObject poop = Host.Fire();
        GameManager.Poop.GetComponent<Rigidbody>().velocity = new Vector3(0, -3, 0);
        Physics.Trigger(hole.gameObject, poop);
        Assert.False(GameManager.CompletedObjective("lvl3-holeinone"));
        // A downward speed of 3 is too slow for the hole in one; 5 is enough.
        GameManager.Poop.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        Physics.Trigger(hole.gameObject, poop);
        // The statue also lands in the secret list, next to the hole in one.
        Assert.Equal(new[] { "lvl1-statue", "lvl3-holeinone" }, Savefile.Load().secretList);
    }

    [Fact]
    public void ComboAndScoreGoalsPayOnce()
    {
        Host.StartLevel();
        Host.Add<ComboGoal>(g => { g.comboSize = 3; g.goalKeyName = "lvl1-combo"; });
        Host.Add<ScoreGoal>(g => { g.scoreSize = 500; g.goalKeyName = "lvl2-score"; });
        // Two hits raise the combo to 3, which meets comboSize 3. The score is 100×1 + 100×2 =
        // 300, still below the 500 goal.
        GameManager.AddScore(100, Vector3.zero, "Hit!", 10);
        GameManager.AddScore(100, Vector3.zero, "Hit!", 10);
        Engine.Step(2);
        Assert.True(GameManager.CompletedObjective("lvl1-combo"));
        Assert.False(GameManager.CompletedObjective("lvl2-score"));
        // This hit scores 100×3, bringing the total to 600 and completing the score goal. Each
        // goal pays one unit, so money reaches 2.
        GameManager.AddScore(100, Vector3.zero, "Hit!", 10);
        Engine.Step(5);
        Assert.True(GameManager.CompletedObjective("lvl2-score"));
        Assert.Equal(2, Score.instance.money);
        // A new ComboGoal for an already completed key disables itself after one step.
        ComboGoal doneGoal = Host.Add<ComboGoal>(g => g.goalKeyName = "lvl1-combo");
        Engine.Step(1);
        Assert.False(doneGoal.enabled);
    }

    [Fact]
    public void DucksAndFamilyDinnerCountTheirHits()
    {
        Host.StartMenu();
        List<DuckGame> ducks = new List<DuckGame>();
        List<FamilyDinner> tables = new List<FamilyDinner>();
        // Registers a scene holding three ducks that share a bullet prefab and five dinner tables.
        // The lists capture the objects for the asserts once scene index 5 loads.
        Engine.AddScene("yard", () =>
        {
            GameObject bullet = new GameObject("Bullet");
            bullet.AddComponent<Rigidbody>();
            Engine.Prefab(bullet);
            for (int i = 0; i < 3; i++)
            {
                DuckGame duck = new GameObject("Duck").AddComponent<DuckGame>();
                duck.bulletPrefab = bullet;
                duck.source = duck.gameObject.AddComponent<AudioSource>();
                duck.firePoint = duck.transform;
                ducks.Add(duck);
            }
            for (int i = 0; i < 5; i++)
            {
                tables.Add(new GameObject("Table").AddComponent<FamilyDinner>());
            }
        });
        SceneManager.LoadScene(5);
        Engine.Step(2);
        GameObject poop = Host.Tagged("Poop");
        // Duck 0 twice and duck 1 once cover only two distinct ducks, so the duck game stays open;
        // the hit duck plays its sound.
        foreach (int i in new[] { 0, 0, 1 })
        {
            Physics.Collide(ducks[i].gameObject, poop, Vector3.zero);
        }
        Assert.False(GameManager.CompletedObjective("lvl3-duckgame"));
        Assert.True(ducks[1].source.isPlaying);
        // The third distinct duck completes lvl3-duckgame, recorded as a secret.
        Physics.Collide(ducks[2].gameObject, poop, Vector3.zero);
        Assert.Equal(new[] { "lvl3-duckgame" }, Savefile.Load().secretList);

        for (int i = 0; i < 4; i++)
        {
            Physics.Trigger(tables[i].gameObject, poop);
        }
        Assert.Equal(0, Score.instance.money);
        // Four triggered tables pay nothing. Moving the fifth by 0.2 counts as its hit, completing
        // the dinner and paying one unit.
        tables[4].transform.position = new Vector3(0.2f, 0, 0);
        Engine.Step(1);
        Assert.True(GameManager.CompletedObjective("lvl1-familydinner"));
        Assert.Equal(1, Score.instance.money);
    }

    [Fact]
    public void HittingOneCoasterDerailsTheOthers()
    {
        Host.StartLevel(2);
        GameObject track = new GameObject("Track");
        Rollercoaster[] cars = new Rollercoaster[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject car = Scenes.Child(track, "Coaster");
            car.AddComponent<Collider>();
            car.AddComponent<Animator>();
            car.AddComponent<Rigidbody>().isKinematic = true;
            cars[i] = car.AddComponent<Rollercoaster>();
        }
        // Only car 0 holds references to the others, and it is the car that gets hit.
        cars[0].otherCoasters.AddRange(new[] { cars[1], cars[2] });
        Engine.Step(1);
        track.transform.position = new Vector3(0, 0, 0.1f);
        Engine.Step(1);
        GameObject poop = Host.Tagged("Poop");
        Physics.Collide(cars[0].gameObject, poop, Vector3.zero);
        // The repeat hit must not pay again, so money stays at 1.
        Physics.Collide(cars[0].gameObject, poop, Vector3.zero);
        Assert.True(GameManager.CompletedObjective("lvl3-derail"));
        Assert.Equal(1, Score.instance.money);
        // Derailing detaches the other cars, turns off their animators and gives them a z velocity
        // of 5, while car 0 stays on the track.
        Assert.Null(cars[2].transform.parent);
        Assert.False(cars[2].GetComponent<Animator>().enabled);
        Assert.Equal(5f, cars[2].GetComponent<Rigidbody>().velocity.z, 3);
        Assert.NotNull(cars[0].transform.parent);

        // The O key detaches car 0 too, and once it falls to y -101 it is deactivated.
        Input.Press(KeyCode.O);
        Engine.Step(1);
        Assert.Null(cars[0].transform.parent);
        cars[0].transform.position = new Vector3(0, -101, 0);
        Engine.Step(1);
        Assert.False(cars[0].gameObject.activeSelf);
    }

    [Fact]
    public void AchievementRowsShowDoneAndPaperCount()
    {
        Host.StartMenu("lvl1-musician", "lvl2-toiletpaper1", "lvl2-toiletpaper2");
        GameObject list = new GameObject("AchievementList");
        Object.DontDestroyOnLoad(list);
        TextMeshProUGUI Row(string key, bool isToiletPaper)
        {
            GameObject row = Scenes.Child(list, key);
            // Each row is configured while inactive and then switched on, so its fields are set
            // before it activates.
            row.SetActive(false);
            TextMeshProUGUI text = row.AddComponent<TextMeshProUGUI>();
            AchievementText achievement = row.AddComponent<AchievementText>();
            achievement.achievementKeyName = key;
            achievement.isToiletPaper = isToiletPaper;
            achievement.toiletAchievementKeyNames = new[] { "lvl2-toiletpaper1", "lvl2-toiletpaper2", "lvl2-toiletpaper3" };
            row.SetActive(true);
            return text;
        }
        TextMeshProUGUI done = Row("lvl1-musician", false), open = Row("lvl1-statue", false), papers = Row("", true);
        Engine.Step(1);
        // Done rows use sprite 1 and white text; open rows use sprite 0 and gray.
        Assert.Equal("<sprite=1>Bonk the Musician", done.text);
        Assert.Equal(Color.white, done.color);
        Assert.Equal("<sprite=0>Topple the Statue", open.text);
        Assert.Equal(Color.gray, open.color);
        // The toilet-paper row counts completed keys among toiletAchievementKeyNames: two of three
        // here.
        Assert.Equal("<sprite=0>2 of 3 Toilet Papers", papers.text);
        Assert.Equal(Color.gray, papers.color);

        GameManager.CompleteObjective("lvl2-toiletpaper3");
        // Loading scene 4 refreshes the row after the third paper is completed. DontDestroyOnLoad
        // keeps the list alive across the load.
        SceneManager.LoadScene(4);
        Engine.Step(1);
        Assert.Equal("<sprite=1>3 of 3 Toilet Papers", papers.text);
        Assert.Equal(Color.white, papers.color);
    }
}
