/*
 * Tests world objects and input helpers one component at a time. These include spawned cars and
 * birds heading for targets, vehicle switchers passing cars on, hit reactions, thumbpads and
 * ScreenInput axes, and score and shop text. Also covered are scene hopping from the loader, sound
 * emitters, the timer, screenshots, and objects that follow another. Two helpers build a car with
 * front wheel colliders and a tagged switcher. Tests place objects, step the engine, and assert on
 * velocities, wheel settings, transforms and text.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Only the front-left wheel is powered, and forwardVector is the car's own transform; target
    /// may be null.
    /// </summary>
    static Car NewCar(Transform target)
    {
        return Host.Add<Car>(car =>
        {
            car.tag = "Car";
            car.gameObject.AddComponent<Collider>();
            car.refRigidbody = car.gameObject.AddComponent<Rigidbody>();
            car.frontLeftWheel = Scenes.Child(car.gameObject, "WheelFL").AddComponent<WheelCollider>();
            car.frontRightWheel = Scenes.Child(car.gameObject, "WheelFR").AddComponent<WheelCollider>();
            car.powerWheels = new[] { car.frontLeftWheel };
            car.forwardVector = car.transform;
            car.target = target;
        });
    }

    static VehicleSwitcher NewSwitcher(Vector3 position, Transform nextTarget)
    {
        // nextTarget is where a car reaching this switcher heads next; null makes it the last
        // switcher.
        VehicleSwitcher switcher = Host.Tagged("VehicleSwitcher").AddComponent<VehicleSwitcher>();
        switcher.transform.position = position;
        switcher.nextTarget = nextTarget;
        return switcher;
    }

    [Fact]
    public void SpawnerKeepsUpToMaxCountHeadingForItsTarget()
    {
        Host.StartMenu();
        // Carries both, as the Spawner's comment allows: each gets the target.
        GameObject prefab = NewCar(null).gameObject;
        Engine.Prefab(prefab);
        prefab.AddComponent<Bird>();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(0, 0, 100);
        Spawner spawner = Host.Add<Spawner>(s =>
        {
            s.prefabs = new[] { prefab };
            s.maxCount = 2;
            s.jitter = 0;
            s.spawnTransform = s.transform;
            s.target = target;
        });
        Engine.Step(30);
        // The spawner fills up to maxCount and stops there.
        Assert.Equal(2, spawner.spawnedList.Count);
        Assert.All(spawner.spawnedList, go => Assert.Same(target, go.GetComponent<Car>().target));
        Assert.All(spawner.spawnedList, go => Assert.Same(target, go.GetComponent<Bird>().target));
        Object.Destroy(spawner.spawnedList[0]);
        // Destroying one spawned object frees a slot. Within two steps the list holds two live
        // entries again, so dead ones are dropped rather than kept.
        Engine.Step(2);
        Assert.Equal(2, spawner.spawnedList.Count);
        Assert.All(spawner.spawnedList, go => Assert.False(go == null));
    }

    [Fact]
    public void CarSteersSwervesWhenHitAndIsHandedOnByItsSwitchers()
    {
        Host.StartLevel();
        VehicleSwitcher last = NewSwitcher(new Vector3(0, 0, 50), null);
        VehicleSwitcher first = NewSwitcher(new Vector3(-1, 0, 10), last.transform);
        Car car = NewCar(first.transform);
        car.rider = Scenes.Person;
        car.refRigidbody.velocity = new Vector3(0, 0, 2.5f);
        Engine.Step(1);
        Assert.Equal(2.5f, car.frontLeftWheel.motorTorque, 3);
        // Torque equals the speed of 2.5. The steer angle is the bearing to a target 1 to the left
        // and 10 ahead: atan(1/10) ≈ 5.71°, negative for a left turn.
        Assert.Equal(-5.71f, car.frontRightWheel.steerAngle, 2);

        Physics.Collide(car.gameObject, Host.Tagged("Poop"), Vector3.zero);
        // A poop hit makes the car swerve and ragdolls its rider.
        Assert.True(car.swerve);
        Assert.True(Scenes.Person.isRagDoll);
        Engine.Step(1);
        // While swerving, the torque jumps to 25.
        Assert.Equal(25f, car.frontLeftWheel.motorTorque, 3);
        car.rider = Scenes.Busker;
        Scenes.Busker.transform.parent = car.transform;
        car.Launch();
        Engine.Step(16);
        // Launch drops the rider: after 16 steps the busker has no parent.
        Assert.Null(Scenes.Busker.transform.parent);

        // A switcher counts only when it is the car's current target, so touching the last one
        // early leaves the target on the first.
        Physics.Trigger(car.gameObject, last.gameObject);
        Assert.Same(first.transform, car.target);
        Physics.Trigger(car.gameObject, first.gameObject);
        Assert.Same(last.transform, car.target);
        // Reaching a switcher with no next target destroys the car.
        Physics.Trigger(car.gameObject, last.gameObject);
        Engine.Step(1);
        Assert.True(car == null);

        Car fallen = NewCar(null);
        // A car that falls to y -150 is deactivated.
        fallen.transform.position = new Vector3(0, -150, 0);
        Engine.Step(1);
        Assert.False(fallen.gameObject.activeSelf);

        // Without a forward vector a swerving car steers by its own transform.
        Car unaimed = NewCar(last.transform);
        unaimed.forwardVector = null;
        unaimed.transform.rotation = Quaternion.Euler(0, 20, 0);
        unaimed.swerve = true;
        Engine.Step(1);
        // A body turned 20° about y gives a 20° steer angle in magnitude.
        Assert.Equal(20f, Mathf.Abs(unaimed.frontLeftWheel.steerAngle), 2);
    }

    [Fact]
    public void BirdsFlyAtTheirTargetAndFallWhenHit()
    {
        Host.StartMenu();
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(0, 0, 10);
        Bird bird = Host.Add<Bird>(b => { b.gameObject.AddComponent<Rigidbody>(); b.target = target; });
        Bird hitBird = Host.Add<Bird>(b => { b.gameObject.AddComponent<Rigidbody>(); b.target = target; });
        Engine.Step(1);
        // The bird heads for its target, 10 away along z, at speed 3.
        Assert.Equal(new Vector3(0, 0, 3), bird.GetComponent<Rigidbody>().velocity);
        bird.transform.position = new Vector3(0, 0, 9.5f);
        Physics.Collide(hitBird.gameObject, Host.Tagged("Poop"), Vector3.zero);
        hitBird.transform.position = new Vector3(0, 0, 9.5f);
        Engine.Step(1);
        // Near its target at 9.5 an unhit bird is destroyed, while the poop-hit bird stays,
        // ragdolled and with gravity on.
        Assert.True(bird == null);
        Assert.True(hitBird != null && hitBird.isRagDoll);
        Assert.True(hitBird.GetComponent<Rigidbody>().useGravity);

        Seagull gull = Host.Add<Seagull>(g =>
        {
            g.rigidbodyRef = g.gameObject.AddComponent<Rigidbody>();
            g.rigidbodyRef.isKinematic = true;
            g.animator = g.gameObject.AddComponent<Animator>();
        });
        Physics.Collide(gull.gameObject, Host.Tagged("Poop"), Vector3.zero);
        // A hit gull switches physics on, stops its animator and falls at speed 1.
        Assert.False(gull.rigidbodyRef.isKinematic);
        Assert.False(gull.animator.enabled);
        Assert.Equal(-1f, gull.rigidbodyRef.velocity.y);
    }

    [Fact]
    public void ThumbpadsSteerTheCameraArmAndThePoop()
    {
        Host.StartLevel();
        Application.isMobilePlatform = true;
        Host.Add<ScreenInput>();
        Thumbpad Pad(bool right)
        {
            return Host.Add<Thumbpad>(t =>
            {
                t.isRightThumb = right;
                t.parent = t.gameObject.AddComponent<Image>();
                t.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
                t.transform.position = new Vector3(100, 100, 0);
                t.thumbImage = Scenes.Child(t.gameObject, "Thumb").AddComponent<Image>();
                t.thumbImage.gameObject.AddComponent<RectTransform>();
            });
        }
        Thumbpad leftPad = Pad(false), rightPad = Pad(true);
        Host.Fire();
        Poop2 poop = GameManager.Poop;
        Vector3 launch = poop.Velocity;
        float yaw = poop.cameraArm.yaw;
        // Finger 0 is 80 right of the pad centre at (100,100); finger 1 is 300 above it.
        Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(180, 100) }, new Touch { fingerId = 1, position = new Vector2(100, 400) } };
        rightPad.OnPointerDown(new PointerEventData { pointerId = 0 });
        leftPad.OnPointerDown(new PointerEventData { pointerId = 1 });
        Engine.Step(2);
        // The right thumb sits at (80,0). The left one is clamped to (0,100), the 100-unit radius
        // of a 200-wide pad.
        Assert.Equal(new Vector2(80, 0).ToString(), rightPad.thumbImage.rectTransform.anchoredPosition.ToString());
        Assert.Equal(new Vector2(0, 100).ToString(), leftPad.thumbImage.rectTransform.anchoredPosition.ToString());
        // 80 out of a 100 radius gives 0.8. Each of the two steps adds (0.8 − 0.3)/0.7 ≈ 0.714 of
        // yaw, the same dead-zone rescale that the ScreenInput test shows.
        Assert.Equal(yaw + 2 * (0.5f / 0.7f), poop.cameraArm.yaw, 3);
        // Pushing the left pad upward speeds the poop along z beyond its launch velocity.
        Assert.True(poop.Velocity.z > launch.z);

        rightPad.OnPointerUp(new PointerEventData());
        Engine.Step(1);
        // Releasing the right pad zeroes the look axis.
        Assert.Equal(0, ScreenInput.GetAxis("Mouse X"));
    }

    [Fact]
    public void ScreenInputAppliesDeadZoneTouchHalvesAndPlatform()
    {
        Host.StartMenu();
        Host.Add<ScreenInput>();
        Engine.Step(1);
        Input.SetAxis("Mouse X", 0.5f);
        ScreenInput.SetRightThumbAxis(new Vector2(0.2f, -0.65f));
        // Off mobile, Mouse X comes straight from Input and ignores the thumb axis.
        Assert.Equal(0.5f, ScreenInput.GetAxis("Mouse X"));
        Application.isMobilePlatform = true;
        // On mobile, thumb x 0.2 falls inside the dead zone and reads 0. Thumb y -0.65 reads -0.5,
        // which fits (0.65 − 0.3)/0.7.
        Assert.Equal(0f, ScreenInput.GetAxis("Mouse X"));
        Assert.Equal(-0.5f, ScreenInput.GetAxis("Mouse Y"), 4);
        Assert.Equal(0f, ScreenInput.GetAxis("Fire1"));
        ScreenInput.SetLeftThumbAxis(new Vector2(0.2f, 0));
        // The left thumb reports 0.2 unchanged, so its axis is not dead-zoned at this size.
        Assert.Equal(0.2f, ScreenInput.GetAxis("Horizontal"));

        ScreenInput.SetLeftThumbAxis(Vector2.zero);
        GameManager.UseMobileControls = true;
        Application.isMobilePlatform = false;
        Touch left = new Touch { fingerId = 3, position = new Vector2(100, 0), deltaPosition = new Vector2(2, -1) };
        Touch right = new Touch { fingerId = 4, position = new Vector2(1500, 0), deltaPosition = new Vector2(9, 9) };
        Input.touches = new[] { right, left };
        // With UseMobileControls on a desktop, the left-half touch drives movement by its delta
        // times 0.2: (2,-1) gives 0.4 and -0.2. The right-half touch adds nothing to these axes.
        Engine.Step(2);
        Assert.Equal(0.4f, ScreenInput.GetAxis("Horizontal"), 4);
        Assert.Equal(-0.2f, ScreenInput.GetAxis("Vertical"), 4);
        left.phase = TouchPhase.Ended;
        Input.touches = new[] { left };
        Engine.Step(1);
        // Once the left touch ends, the movement axis returns to 0.
        Assert.Equal(0f, ScreenInput.GetAxis("Horizontal"));
        // The static flag is reset so that later tests start without mobile controls.
        GameManager.UseMobileControls = false;
    }

    [Fact]
    public void ScoreTextShopAndSecretsShowWhatPlayEarned()
    {
        Host.StartMenu();
        ScoreText score = Host.Add<ScoreText>(s => s.scoreText = s.gameObject.AddComponent<Text>());
        ScoreText money = Host.Add<ScoreText>(s => { s.isMoney = true; s.scoreText = s.gameObject.AddComponent<Text>(); });
        Description description = Host.Add<Description>();
        UpgradeIcon Icon()
        {
            return Host.Add<UpgradeIcon>(u =>
            {
                u.upgradeName = "wings";
                u.cost = 2;
                u.description = description;
                u.textColor = u.gameObject.AddComponent<Text>();
                u.startingColor = Color.gray;
            });
        }
        UpgradeIcon icon = Icon();
        Secret secret = Host.Add<Secret>(s => { s.secretText = s.gameObject.AddComponent<Text>(); s.secretText.text = "Bonk the Musician"; });
        Score.instance.value = 120;
        Score.instance.money = 1;
        Engine.Step(1);
        Assert.Equal("Score: 120", score.scoreText.text);
        Assert.Equal("Money: 1", money.scoreText.text);
        // Costing 2 with only 1 money, the upgrade stays in its starting gray and cannot be
        // bought.
        Assert.Equal(Color.gray, icon.textColor.color);
        icon.ApplyUpgrade();
        Assert.Empty(Score.instance.upgrades);

        Score.instance.money = 3;
        GameManager.CompleteObjective("lvl1-musician", true);
        Engine.Step(1);
        // Money 3 makes the icon affordable and green. Completing lvl1-musician as a secret turns
        // the matching Secret text green.
        Assert.Equal(Color.green, icon.textColor.color);
        Assert.Equal(Color.green, secret.secretText.color);
        icon.ApplyUpgrade();
        Engine.Step(1);
        // Buying deducts the cost (3 − 2 = 1), records "wings", hides the description and removes
        // the icon.
        Assert.Equal(1, Score.instance.money);
        Assert.Equal(new[] { "wings" }, Score.instance.upgrades);
        Assert.False(description.gameObject.activeSelf);
        Assert.True(icon == null);
        UpgradeIcon again = Icon();
        Engine.Step(1);
        // An icon for an upgrade already bought removes itself.
        Assert.True(again == null);
    }

    [Fact]
    public void SpaceLeavesTheLoaderAndControlsScenes()
    {
        Engine.Reset();
        Engine.AddScene("loader", () => new GameObject("Score").AddComponent<Score>());
        Engine.AddScene("controls", () => { });
        Engine.AddScene("menu", () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Step(2);
        // Space moves loader → controls → menu, and a third press in the menu stays there.
        foreach (string next in new[] { "controls", "menu", "menu" })
        {
            Input.Press(KeyCode.Space);
            Engine.Step(1);
            Assert.Equal(next, Application.loadedLevelName);
        }
    }

    [Fact]
    public void SoundEmitterPlaysForItsTagsAboveTheThresholdAfterItsCooldown()
    {
        Host.StartMenu();
        AudioSource source = null;
        Rigidbody body = null;
        SoundEmitter emitter = Host.Add<SoundEmitter>(e =>
        {
            source = e.gameObject.AddComponent<AudioSource>();
            body = e.gameObject.AddComponent<Rigidbody>();
            e.soundClips = new[] { new AudioClip() };
            e.collisionTags = new[] { "Poop" };
        });
        GameObject poop = Host.Tagged("Poop"), wall = Host.Tagged("Wall");
        Engine.Step(1);
        bool Hits(GameObject other, float speed)
        {
            source.Stop();
            body.velocity = new Vector3(0, 0, speed);
            Physics.Collide(emitter.gameObject, other, Vector3.zero);
            return source.isPlaying;
        }
        // A Wall hit is ignored because only Poop is in collisionTags. Speed 0.5 is under the
        // threshold, and 1 reaches it.
        Assert.False(Hits(wall, 1));
        Assert.False(Hits(poop, 0.5f));
        Assert.True(Hits(poop, 1));
        Assert.InRange(source.pitch, 0.75f, 1.25f);
        // A hit right after a sound is swallowed by the cooldown; six steps later a hit plays
        // again.
        Assert.False(Hits(poop, 2));
        Engine.Step(6);
        Assert.True(Hits(poop, 3));

        emitter.inverseTags = true;
        Engine.Step(6);
        // inverseTags flips the match: Poop now stays silent and Wall plays.
        Assert.False(Hits(poop, 1));
        Assert.True(Hits(wall, 2));
        emitter.oneShot = true;
        Engine.Step(6);
        // With oneShot on, the emitter stays silent once it has already played.
        Assert.False(Hits(wall, 1));
    }

    [Fact]
    public void TimerAndScreenShot()
    {
        Host.StartMenu();
        Timer timer = Host.Add<Timer>(t => t.timeSpan = 0.1f);
        Engine.Step(3);
        // With timeSpan 0.1, three steps are not enough and six are.
        Assert.False(timer.IsReady);
        Engine.Step(3);
        Assert.True(timer.IsReady);
        timer.SetDuration(1);
        // SetDuration leaves a ready timer ready; only Reset starts the wait again.
        Assert.True(timer.IsReady);
        timer.Reset();
        Assert.False(timer.IsReady);

        string folder = Path.Combine(Application.persistentDataPath, "shots") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        Host.Add<ScreenShot>(s => { s.filePath = folder; s.fileName = "shot"; });
        Input.Press(KeyCode.F);
        Engine.Step(1);
        // Pressing F writes exactly one PNG named from fileName inside filePath.
        Assert.Single(Directory.GetFiles(folder, "shot*.png"));
    }

    [Fact]
    public void FollowersTrackTheirTargets()
    {
        Host.StartMenu();
        Camera camera = Scenes.Child(new GameObject("Rig"), "Camera", "MainCamera").AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        Billboard billboard = Host.Add<Billboard>();

        GameObject parent = new GameObject("Car");
        GameObject seat = Scenes.Child(parent, "Seat");
        seat.transform.localPosition = new Vector3(0, 1, 0);
        TrackedObject tracked = seat.AddComponent<TrackedObject>();
        tracked.parent = parent.transform;
        // The seat is detached at once, while its former parent remains the object it follows.
        Assert.Null(seat.transform.parent);
        PoopdropSeats seats = Host.Add<PoopdropSeats>(s => { s.trackedObject = seat.transform; s.rigidobdyRef = s.gameObject.AddComponent<Rigidbody>(); });

        Rigidbody body = null;
        StayUpright upright = Host.Add<StayUpright>(s => body = s.refRigidbody = s.gameObject.AddComponent<Rigidbody>());
        upright.transform.rotation = Quaternion.Euler(0, 0, 3);
        Engine.Step(1);
        // A 3° tilt is tolerated, so no correcting spin is applied.
        Assert.Equal(Vector3.zero, body.angularVelocity);
        upright.transform.rotation = Quaternion.Euler(0, 0, 30);
        parent.transform.position = new Vector3(5, 0, 0);
        parent.transform.rotation = Quaternion.Euler(0, 0, 90);
        Engine.Step(2);
        // At 30° the body gets a negative z spin back toward upright.
        Assert.True(body.angularVelocity.z < 0);
        Assert.Equal(camera.transform.forward.ToString(), billboard.transform.forward.ToString());
        // The seat keeps its local offset (0,1,0) through the parent's pose. Rotating that offset
        // 90° about z gives (−1,0,0), and adding the parent's (5,0,0) puts the seat at (4,0,0).
        Assert.Equal(new Vector3(4, 0, 0).ToString(), seat.transform.position.ToString());
        Assert.Equal(seat.transform.position.ToString(), seats.transform.position.ToString());

        parent.SetActive(false);
        Engine.Step(1);
        // Deactivating the parent also deactivates the detached seat, and destroying the parent
        // destroys it.
        Assert.False(seat.activeSelf);
        parent.SetActive(true);
        seat.SetActive(true);
        Object.Destroy(parent);
        Engine.Step(2);
        Assert.True(seat == null);
    }
}
