using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scenes, built in code: they stand in for the engine's scene files. Build index 0 is
/// the menu, 1 to 3 the levels, 4 the credits. The fields point at what the last build made.
/// </summary>
public static class Scenes
{
    public static StartMenu Menu;
    public static PoopShooter2 Shooter;
    public static PowerBar PowerBar;
    public static GameObject Splat;
    public static Person2 Person;
    public static Person2 Busker;
    public static GameObject CarDetector;
    public static Statue Statue;
    public static QuitButton QuitButton;

    public static void Register()
    {
        Engine.AddScene("menu", BuildMenu);
        for (int i = 1; i <= 3; i++)
        {
            Engine.AddScene("level" + i, BuildLevel);
        }
        Engine.AddScene("credits", () => { });
    }

    static void BuildMenu()
    {
        GameObject persistent = new GameObject("GameManager");
        Score score = persistent.AddComponent<Score>();
        score.hitClips = new[] { new AudioClip() };
        score.yellsClips = new[] { new AudioClip() };
        score.buySound = persistent.AddComponent<AudioSource>();
        score.secretSound = persistent.AddComponent<AudioSource>();
        GameManager manager = persistent.AddComponent<GameManager>();
        manager.buttonSound = persistent.AddComponent<AudioSource>();
        manager.cardClickSound = persistent.AddComponent<AudioSource>();
        manager.backSound = persistent.AddComponent<AudioSource>();
        manager.musicTracks = new AudioSource[5];
        for (int i = 0; i < manager.musicTracks.Length; i++)
        {
            manager.musicTracks[i] = persistent.AddComponent<AudioSource>();
        }
        manager.jumpText = Child(persistent, "JumpText").AddComponent<Text>();
        GameObject popup = new GameObject("ScorePopup");
        Engine.Prefab(popup);
        manager.scorePopupPrefab = popup.AddComponent<TextMeshProUGUI>();
        popup.AddComponent<Billboard>();

        Menu = new GameObject("StartMenu").AddComponent<StartMenu>();
        Menu.baseAnimator = Menu.gameObject.AddComponent<Animator>();
        Menu.levelSelectedSource = Menu.gameObject.AddComponent<AudioSource>();
        Menu.scoreObject = new GameObject("ScoreScreen");
        Menu.scoreObject.AddComponent<Animator>();
        Menu.scoreObject.SetActive(false);
        Menu.progress = new ProgressChecker[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject card = new GameObject("Level " + (i + 1));
            Menu.levelAnimators.Add(card.AddComponent<Animator>());
            ProgressChecker progress = card.AddComponent<ProgressChecker>();
            progress.lvlPrefix = "lvl" + (i + 1);
            progress.progressText = card.AddComponent<TextMeshProUGUI>();
            progress.thumbnail = card.AddComponent<Image>();
            progress.thumbTextures = new[] { new Sprite { name = "thumbnail" }, new Sprite { name = "locked" } };
            progress.star = Child(card, "Star").AddComponent<Image>();
            progress.goldStarSprite = new Sprite { name = "gold star" };
            progress.darkStarSprite = new Sprite { name = "dark star" };
            progress.prevLevel = i > 0 ? Menu.progress[i - 1] : null;
            Menu.progress[i] = progress;
        }
    }

    static void BuildLevel()
    {
        GameObject poop = new GameObject("Poop");
        Engine.Prefab(poop);
        poop.AddComponent<Rigidbody>();
        Poop2 poop2 = poop.AddComponent<Poop2>();
        Child(poop, "PoopCollider", "Poop").AddComponent<Collider>();
        poop2.cameraArm = Child(poop, "CameraArm").AddComponent<CameraArm>();
        poop2.cameraArm.viewCamera = Child(poop2.cameraArm.gameObject, "PoopCamera", "MainCamera").AddComponent<Camera>();

        Shooter = new GameObject("Shooter").AddComponent<PoopShooter2>();
        Shooter.transform.position = new Vector3(0, 10, 0);
        Shooter.transform.rotation = Quaternion.Euler(30, 0, 0);
        Shooter.poopPrefab = poop;
        Shooter.canShoot = true;
        Shooter.viewCamera = Child(Shooter.gameObject, "ShooterCamera", "MainCamera").AddComponent<Camera>();
        Shooter.poopMeterAnimator = Shooter.gameObject.AddComponent<Animator>();
        Shooter.poopMeterAnimator.SetBool("visible", true);

        new GameObject("UpgradeSkip").AddComponent<UpgradeSkip>();
        PowerBar = new GameObject("PowerBar").AddComponent<PowerBar>();
        Splat = new GameObject("PoopSplat");
        Splat.AddComponent<Collider>();
        Splat.AddComponent<PoopSplat>();
        Person = NewPerson("Person", "Person");
        Busker = NewPerson("Busker", "Poop Detector");
        Busker.isBusker = true;

        GameObject car = new GameObject("Car");
        Car carScript = car.AddComponent<Car>();
        carScript.refRigidbody = car.AddComponent<Rigidbody>();
        carScript.frontLeftWheel = Child(car, "WheelFL").AddComponent<WheelCollider>();
        carScript.frontRightWheel = Child(car, "WheelFR").AddComponent<WheelCollider>();
        carScript.rider = NewPerson("Rider", "Person");
        carScript.rider.transform.parent = car.transform;
        CarDetector = Child(car, "CarDetector");
        CarDetector.AddComponent<Collider>();
        CarDetector.AddComponent<CarDetector>();

        Statue = new GameObject("Statue").AddComponent<Statue>();
        Statue.achievementKeyName = "lvl1-statue";
        QuitButton = new GameObject("QuitButton").AddComponent<QuitButton>();
    }

    static Person2 NewPerson(string name, string colliderTag)
    {
        GameObject go = new GameObject(name);
        Person2 person = go.AddComponent<Person2>();
        person.animator = go.AddComponent<Animator>();
        person.rigidbodyRef = go.AddComponent<Rigidbody>();
        person.rigidbodyRef.isKinematic = true;
        person.source = go.AddComponent<AudioSource>();
        Child(go, name + "Collider", colliderTag).AddComponent<Collider>();
        return person;
    }

    public static GameObject Child(GameObject parent, string name, string tag = "Untagged")
    {
        GameObject child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        return child;
    }
}
