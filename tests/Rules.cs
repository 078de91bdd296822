/*
 * Tests the game's rules by driving whole levels through the GameTest helpers (Restart, Play,
 * Click, Do with "wait" or "slide" commands) and then reading UI text, screen visibility,
 * Time.timeScale and PlayerPrefs. The covered areas are animal placement from Levels.xml, the shot
 * limit, kill counting and win statistics, level unlocking, scares, mode switching, control-type
 * persistence, zoom, pause and tween end values. Restart is expected to keep PlayerPrefs, so
 * several tests save a value, restart, and check that the game restored it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, with the cases where they can break.</summary>
public class Rules : GameTest
{
    [Theory]
    [InlineData(20)]
    public void LevelFileGivesAnimalCountSpreadAroundTheLevelAndCarMarker(int level)
    {
        var xml = new XmlDocument();
        xml.Load(Path.Combine(AppContext.BaseDirectory, "Levels.xml"));
        var levels = xml.SelectNodes("/levels/level");
        // The file must hold exactly 20 level nodes; the 1-based level number is then used as
        // index level - 1.
        Assert.Equal(20, levels.Count);
        var node = levels[level - 1];
        int count = int.Parse(node["animalCount"].InnerText);
        // Invariant culture makes a decimal point parse the same on any machine locale.
        float rangeX = float.Parse(node["rangeX"].InnerText, CultureInfo.InvariantCulture);
        float rangeZ = float.Parse(node["rangeZ"].InnerText, CultureInfo.InvariantCulture);

        Restart(level);
        Play(level);
        var animals = Animals();
        Assert.Equal(count, animals.Length);
        // The counter starts at zero kills out of the level's count.
        Assert.Equal("0/" + count, Text("AnimalsText"));
        var centre = GameObject.Find("Level_" + level).transform.position;
        for (int i = 0; i < count; i++)
        {
            int side = i % 2 == 0 ? 1 : -1;
            // Animals alternate sides of the level centre along one diagonal, stepping out by a
            // share of the range. With rangeX 10 and count 5: i=0 gives x +2, i=1 gives x -4, and
            // so on up to i=4 at +10, with z mirrored in sign.
            var expected = centre + new Vector3((i + 1) * rangeX / count * side, 0, -(i + 1) * rangeZ / count * side);
            var offset = animals[i].transform.position - expected;
            // Height is dropped, so only horizontal placement is compared within 0.2 units.
            offset.y = 0;
            Assert.True(offset.magnitude < 0.2f, "animal " + i + " at " + animals[i].transform.position + ", expected " + expected);
        }
        // carPos holds the name of a marker object; the car must sit on it in x and z within 0.01.
        var marker = GameObject.Find(node["carPos"].InnerText).transform.position;
        Assert.Equal(marker.x, Car.position.x, 0.01);
        Assert.Equal(marker.z, Car.position.z, 0.01);
    }

    [Fact]
    public void ThirtyShotsAreAllowedAndThe31stFailsTheLevel()
    {
        Play(1);
        ToSniper();
        for (int i = 0; i < 30; i++) ShootSky();
        Do("wait 1");
        // After thirty shots the counter is expected to read 0/30 while the level is still
        // running.
        Assert.Equal("0/30", Text("ShotsText"));
        Assert.False(Shown("GameOverScreen"));
        Assert.Equal(1f, Time.timeScale);

        ShootSky();
        Do("wait 0.5");
        Assert.True(Shown("GameOverScreen"));
        Assert.Equal("Level Failed", Text("ReasonText"));
        // A failed level freezes the game with timeScale 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void KillCountsOncePerAnimalAndWonScreenShowsAccuracyHeadAndBodyShots()
    {
        Restart(3);
        Play(3);
        ToSniper();
        ShootSky();
        var first = Live()[0];
        Shoot(Part(first, "Head").transform.position);
        Do("wait 1.1");
        // A direct Hit on the body of an animal already killed by the head shot must not raise the
        // kill count or the body-shot count.
        Part(first, "Body").Hit();
        Do("wait 1.5");
        Assert.Equal("1/2", Text("AnimalsText"));
        Assert.False(Shown("WonScreen"));

        Shoot(Part(Assert.Single(Live()), "Body").transform.position);
        Do("wait 1.5");
        Assert.True(Shown("WonScreen"));
        // Three shots were fired (sky, head, body) and two hit, so 2/3 rounds to 67%. The Hit call
        // is not a fired shot.
        Assert.Equal(new[] { "67%", "3", "1", "1" },
            new[] { "AccuracyText", "FiredShotsText", "HeadShotsText", "BodyShotsText" }.Select(Text));
    }

    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(5, 2, 5)]
    [InlineData(20, 20, 20)]
    public void WinUnlocksAndSavesTheNextLevelOnly(int unlocked, int level, int expected)
    {
        Restart(unlocked);
        Play(level);
        KillAll();
        Assert.True(Shown("WonScreen"));
        Assert.Equal(expected, PlayerPrefs.GetInt("ulsn"));
        // Levels 1 to expected must be interactable and the rest locked. Case (1,1,2) unlocks
        // level 2. Case (5,2,5) shows that winning an earlier level does not lower the saved
        // value. Case (20,20,20) shows that the last level unlocks nothing past 20.
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i <= expected), Enumerable.Range(1, 20).Select(Interactable));
        // Restarting with no level keeps the saved value, so the buttons must be rebuilt from
        // PlayerPrefs.
        Restart();
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i <= expected), Enumerable.Range(1, 20).Select(Interactable));
    }

    [Fact]
    public void ScaresOfTwoAnimalsEndTheLevelOnce()
    {
        Restart(3);
        Play(3);
        var animals = Live();
        // Scared during their first idle clip (from 5 s to 6.6 s), they run on after it.
        Do("wait 6");
        Assert.All(animals, a => Assert.Equal(AnimalAnimationState.Idle, State(a)));
        foreach (var animal in animals)
        {
            // The car is placed 8 units along x and 0.5 up from each animal in turn, so both
            // animals get scared close together.
            Car.position = animal.transform.position + new Vector3(8, 0.5f, 0);
            Do("wait 0.3");
        }
        Do("wait 1.5");
        Assert.All(animals, a => Assert.Equal(AnimalAnimationState.Running, State(a)));
        Assert.True(Shown("GameOverScreen"));
        // Both scares must yield one game-over screen with the spook reason.
        Assert.Equal("Deer Got Spooked", Text("ReasonText"));

        Click("ReplayButton");
        Do("wait 2");
        // Replay must return to play with time running again.
        Assert.True(Shown("GamePlayScreen"));
        Assert.False(Shown("GameOverScreen"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SwitchOffTheGroundIsRefusedWithAMessage()
    {
        Play(1);
        // Lifting the car 5 units puts it off the ground.
        Car.position += Vector3.up * 5;
        Click("SwitchModeButton");
        Assert.Equal("Have to be on ground to switch", Text("MessageText"));
        Assert.True(Shown("MessageBox"));
        // Sniper mode must not be entered when the switch is refused.
        Assert.Null(Sniper);
        Assert.True(Shown("CarControlView"));
        // The message box is expected to hide itself within 3.5 s; switching then works.
        Do("wait 3.5");
        Assert.False(Shown("MessageBox"));
        ToSniper();
        Assert.NotNull(Sniper);
    }

    [Theory]
    [InlineData("WheelButton", CarControlType.WHEEL, false, true)]
    [InlineData("ButtonsButton", CarControlType.BUTTONS, false, false)]
    [InlineData("AccelerometerButton", CarControlType.ACCELERATION, true, false)]
    public void ControlTypeSetsSteeringFlagsIsSavedAndRestored(string button, CarControlType type, bool accelerometer, bool wheel)
    {
        // A different button is clicked first, so the tested click always changes the selection.
        Click(type == CarControlType.ACCELERATION ? "WheelButton" : "AccelerometerButton");
        Click(button);
        Assert.Equal(accelerometer, RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        // The enum is saved as an int under "cctsn"; the default -1 makes a missing key fail.
        Assert.Equal((int)type, PlayerPrefs.GetInt("cctsn", -1));

        // A new run of the player starts with other settings in memory.
        RCC_Settings.Instance.useAccelerometerForSteering = !accelerometer;
        RCC_Settings.Instance.useSteeringWheelForSteering = !wheel;
        // Restart must reapply the saved type over the flipped in-memory flags.
        Restart();
        Assert.Equal(accelerometer, RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        foreach (var name in new[] { "WheelButton", "ButtonsButton", "AccelerometerButton" })
            Assert.Equal(name == button ? "selected" : "normal", Find<Image>(name).sprite.name);
    }

    [Fact]
    public void ZoomButtonTogglesAndClosingResetsSliderAndZoom()
    {
        Play(1);
        ToSniper();
        var gun = Sniper.GetComponent<GunHanddle>();
        // Running twice checks that closing the zoom view fully resets the state for the next
        // opening.
        for (int i = 0; i < 2; i++)
        {
            Click("ZoomButton");
            Assert.True(Shown("ZoomView"));
            Do("slide ZoomSlider 0.75");
            // A slider value of 0.75 is expected to give zoom 15.
            Assert.Equal(15f, gun.Zoom);
            Click("ZoomButton");
            Assert.False(Shown("ZoomView"));
            Assert.Equal(0f, Find<Slider>("ZoomSlider").value);
            Assert.Equal(0f, gun.Zoom);
        }
    }

    [Fact]
    public void PauseAndResumeEventsRunOnceEachTime()
    {
        Play(1);
        var actionCamera = UnityEngine.Object.FindObjectOfType<AS_ActionCamera>();
        var body = Car.GetComponent<Rigidbody>();
        // A second pause and resume must leave the same state as the first.
        for (int i = 0; i < 2; i++)
        {
            Click("PauseButton");
            Do("wait 0.5");
            Assert.True(Shown("PauseScreen"));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(actionCamera.paused);
            Assert.True(body.isKinematic);

            Click("ResumeButton");
            Do("wait 0.5");
            Assert.True(Shown("GamePlayScreen"));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(actionCamera.paused);
            Assert.False(body.isKinematic);
        }
    }

    [Theory]
    [InlineData(0.33f)]
    public void TweensEndExactlyOnTheirTargets(float time)
    {
        // Each tween is given its settings as name and value pairs after its object.
        var position = Add<PositionAnimation>(New("Position", new Vector3(3, 3, 3)), "moveTo", new Vector3(1.5f, -2f, 3.7f), "time", time);
        var rotation = Add<RotationAnimation>(New("Rotation"), "rotateTo", new Vector3(10, 90, 0), "time", time);
        var scale = Add<TransformScaleAnimation>(New("Scale"), "scaleTo", new Vector3(2, 0.5f, 3), "time", time);
        var material = new Material();
        var color = Add<MaterialColorAnimation>(New("Color"), "material", material, "colorTo", new Color(0.2f, 0.4f, 0.6f, 0.8f), "time", time);
        var fillObject = New("Fill");
        var image = fillObject.AddComponent<Image>();
        image.fillAmount = 0.25f;
        var fill = Add<ImageFill>(fillObject, "from", 0.25f, "to", 1f, "time", time);
        var fadeObject = New("Fade");
        var group = fadeObject.AddComponent<CanvasGroup>();
        // No fade target is given; Hide is expected to bring alpha to 0.
        var fade = Add<CanvasAlpha>(fadeObject, "canvasGroup", group, "time", time);
        foreach (var animation in new EasedAbstractAnimation[] { position, rotation, scale, color, fill }) animation.Play();
        fade.Hide();

        // RoadCreator serves only as a component that can run the Tweener coroutines.
        var host = Add<RoadCreator>(New("Tweens"));
        var rect = New("Rect").AddComponent<RectTransform>();
        var sprite = host.gameObject.AddComponent<SpriteRenderer>();
        var tinted = host.gameObject.AddComponent<Image>();
        var ping = New("Ping", new Vector3(1, 2, 3)).transform;
        host.StartCoroutine(Tweener.RectTransformAnchoredPosition(rect, new Vector2(7.3f, -1.1f), time));
        host.StartCoroutine(Tweener.LerpSpriteColor(sprite, new Color(0.1f, 0.3f, 0.7f, 0.9f), time));
        host.StartCoroutine(Tweener.LerpImageColor(tinted, 0.35f, time));
        host.StartCoroutine(Tweener.PingPong(ping, new Vector3(0.7f, 0, 0), time));

        // Waiting twice the tween time plus 0.1 s (0.76 s for 0.33) covers PingPong's trip out and
        // back.
        Do("wait " + (2 * time + 0.1f).ToString(CultureInfo.InvariantCulture));
        const double e = 1e-5;
        // Unity's == on vectors and quaternions tolerates tiny float error, so the end values need
        // not match bit for bit.
        Assert.True(position.transform.localPosition == new Vector3(1.5f, -2f, 3.7f), "position " + position.transform.localPosition);
        Assert.True(rotation.transform.localRotation == Quaternion.Euler(10, 90, 0), "rotation " + rotation.transform.localEulerAngles);
        Assert.True(scale.transform.localScale == new Vector3(2, 0.5f, 3), "scale " + scale.transform.localScale);
        Assert.Equal(new[] { 0.2, 0.4, 0.6, 0.8 }, new double[] { material.color.r, material.color.g, material.color.b, material.color.a }, new Close(e));
        Assert.Equal(1, image.fillAmount, e);
        Assert.Equal(0, group.alpha, e);
        Assert.True(rect.anchoredPosition == new Vector2(7.3f, -1.1f), "anchored " + rect.anchoredPosition);
        Assert.Equal(new[] { 0.1, 0.3, 0.7, 0.9 }, new double[] { sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a }, new Close(e));
        Assert.Equal(0.35, tinted.color.a, e);
        // PingPong must end back where it started, at (1, 2, 3).
        Assert.True(ping.localPosition == new Vector3(1, 2, 3), "ping-pong " + ping.localPosition);
    }

    /// <summary>
    /// Compares doubles within a tolerance, so color channels that pass through floats can be
    /// checked against exact decimals.
    /// </summary>
    class Close : System.Collections.Generic.IEqualityComparer<double>
    {
        readonly double _tolerance;
        public Close(double tolerance) { _tolerance = tolerance; }
        /// <summary>
        /// A difference exactly equal to the tolerance counts as unequal.
        /// </summary>
        public bool Equals(double a, double b) { return Math.Abs(a - b) < _tolerance; }
        /// <summary>
        /// A constant hash keeps hashing consistent with tolerance equality, since close values
        /// could otherwise hash apart.
        /// </summary>
        public int GetHashCode(double d) { return 0; }
    }
}
