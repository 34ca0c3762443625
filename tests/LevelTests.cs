/*
 * Drives whole-level scenarios through the test host. Each test starts a level or the menu,
 * presses keys or fires trigger and collision events, and steps the engine. It then checks
 * GameManager's static state, the live scene objects and the score. All the shared state the
 * asserts read (GameManager.Poop, Score.instance, Application.loadedLevelName) is set up by the
 * Host calls inside the same test.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    [Fact]
    public void SpaceSkipsTheIntroOnceTheLevelHasLoaded()
    {
        Host.StartMenu();
        GameManager.IsPlayingIntro = true;
        GameManager.LoadLevel(0);
        Engine.Step(2);
        PoopShooter2 introShooter = Scenes.Shooter;
        // This first Space comes only two steps after loading, and the test expects it neither to
        // skip the intro nor to fire the intro shooter.
        Input.Press(KeyCode.Space);
        Engine.Step(1);
        Assert.True(GameManager.IsPlayingIntro);
        Assert.False(introShooter.wasFired);

        // After 40 more steps the same key is honoured and the intro is skipped.
        Engine.Step(40);
        Input.Press(KeyCode.Space);
        Engine.Step(2);
        Assert.False(GameManager.IsPlayingIntro);
        // Skipping reloads level1, so the intro's shooter has been destroyed and Unity's
        // overloaded == reports it as null. GameManager must point at the new shooter.
        Assert.True(introShooter == null);
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Same(Scenes.Shooter, GameManager.Shooter);
        Assert.Equal("Fire", Host.Manager.jumpText.text);
    }

    [Fact]
    public void SpaceFiresOnceWithThePowerBarsForce()
    {
        Host.StartLevel();
        PoopShooter2 shooter = Scenes.Shooter;
        Scenes.PowerBar.SetPower(8);
        Host.Fire();
        Poop2 poop = GameManager.Poop;
        // Launch velocity is the shooter's forward direction scaled by the bar's power. For
        // example, power 8 with forward (0,0,1) must give (0,0,8), compared within four decimals
        // of magnitude.
        Vector3 expected = shooter.transform.forward * 8f;
        Assert.Equal(0f, (poop.Velocity - expected).magnitude, 4);
        Assert.Equal(shooter.transform.position, poop.transform.position);
        Assert.Same(poop.cameraArm.viewCamera, Camera.main);
        Assert.False(shooter.viewCamera.enabled);
        Assert.Equal(shooter.startingAngle, poop.cameraArm.pitch);
        Assert.Equal("Jump", Host.Manager.jumpText.text);
        Assert.False(shooter.poopMeterAnimator.GetBool("visible"));

        // A second fire while a poop is in flight must not replace it.
        Host.Fire();
        Assert.Same(poop, GameManager.Poop);
    }

    [Fact]
    public void RRestartsTheLevelOnDesktopOnly()
    {
        Host.StartLevel();
        PoopShooter2 first = Scenes.Shooter;
        Application.isMobilePlatform = true;
        Input.Press(KeyCode.R);
        Engine.Step(1);
        Assert.False(first == null);

        Application.isMobilePlatform = false;
        Score.instance.value = 500;
        Input.Press(KeyCode.R);
        Engine.Step(2);
        Assert.True(first == null);
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Equal(0, Score.instance.value);
        Assert.Same(Scenes.Shooter, GameManager.Shooter);
    }

    [Fact]
    public void HitsScoreWithTheComboMultiplierAndShowPopups()
    {
        Host.StartLevel();
        Physics.Trigger(Scenes.Splat, Host.ColliderOf(Scenes.Person));
        Assert.True(Scenes.Person.isRagDoll);
        Assert.False(Scenes.Person.rigidbodyRef.isKinematic);
        Assert.Equal(100, GameManager.GetScore());
        // A repeat splat on the same person scores nothing, so the total stays at 100.
        Physics.Trigger(Scenes.Splat, Host.ColliderOf(Scenes.Person));
        Assert.Equal(100, GameManager.GetScore());

        Physics.Trigger(Scenes.CarDetector, Host.ColliderOf(Scenes.Busker));
        Assert.False(Scenes.Busker.isRagDoll);
        Assert.True(Scenes.Busker.source.isPlaying);
        Assert.True(GameManager.CompletedObjective("lvl1-musician"));

        GameObject vehicle = Host.Tagged("Vehicle");
        vehicle.AddComponent<VehicleCollider>();
        // The busker was already scored through the car detector, so this vehicle hit neither
        // ragdolls it nor adds to the total.
        Physics.Collide(vehicle, Host.ColliderOf(Scenes.Busker), Vector3.zero);
        Assert.False(Scenes.Busker.isRagDoll);
        Physics.Collide(vehicle, Host.ColliderOf(Scenes.Person), Vector3.zero);
        // Each scoring hit raises the multiplier by one. Slip 100×1, Bonk 150×2 and Runover 300×3
        // give 1300 and leave the multiplier at 4.
        Assert.Equal(100 + 150 * 2 + 300 * 3, GameManager.GetScore());
        Assert.Equal(4, GameManager.GetScoreMultiplier());

        string[] popups = Engine.objects.Where(o => o.live).Select(o => o.GetComponent<TextMeshProUGUI>())
            .Where(t => t != null).Select(t => t.text).ToArray();
        // Popup text shows the label and the base points, not the multiplied amount, in the order
        // the hits happened.
        Assert.Equal(new[] { "Slip! +100", "Bonk! +150", "Runover! +300" }, popups);
        Engine.Step(50);
        Assert.DoesNotContain(Engine.objects, o => o.live && o.GetComponent<TextMeshProUGUI>() != null);
    }

    [Fact]
    public void ComboFallsBackAfterTheComboTimeUnlessHitsKeepComing()
    {
        Host.StartLevel();
        GameManager.AddScore(10, Vector3.zero, "Hit!", 10);
        // The combo is still alive 90 steps after the first hit, so the second hit scores 10×2.
        Engine.Step(90);
        GameManager.AddScore(10, Vector3.zero, "Hit!", 10);
        Engine.Step(90);
        Assert.Equal(3, GameManager.GetScoreMultiplier());
        // Twelve more steps, 102 since the last hit, drop the multiplier back to 1. The total
        // stays 10×1 + 10×2 = 30.
        Engine.Step(12);
        Assert.Equal(1, GameManager.GetScoreMultiplier());
        Assert.Equal(30, GameManager.GetScore());
    }

    [Fact]
    public void BuskerObjectiveCountsInTheFirstLevelOnly()
    {
        // In level index 1 the busker still pays its 150, but lvl1-musician is not recorded.
        Host.StartLevel(1);
        Physics.Trigger(Scenes.CarDetector, Host.ColliderOf(Scenes.Busker));
        Assert.Equal(150, GameManager.GetScore());
        Assert.False(GameManager.CompletedObjective("lvl1-musician"));
    }
}
