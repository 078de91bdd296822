using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test per job the game offers, each run from the start.</summary>
public class Jobs : GameTest
{
    [Fact]
    public void StartReadsSavedDataShowsInitialScreenAndInitialisesAds()
    {
        Assert.False(SceneLoader.Instance.gameObject.activeSelf);
        Assert.True(Shown("InitialScreen"));
        Assert.True(Interactable(1));
        Assert.False(Interactable(2));
        Assert.Equal("selected", Find<Image>("AccelerometerButton").sprite.name);
        Assert.Equal(1, Count("Banner ad created"));
        Assert.Equal(1, Count("Interstitial ad loaded"));

        // Back in the loading scene, the new loader replaces the kept one and loads the game again.
        UnityHost.LoadScene("Loading");
        Do("wait 0.1");
        Assert.True(SceneLoader.Instance);
        Assert.False(SceneLoader.Instance.gameObject.activeSelf);
        Assert.True(Shown("InitialScreen"));

        PlayerPrefs.SetInt("cctsn", (int)CarControlType.BUTTONS);
        Restart(3);
        Assert.True(Interactable(3));
        Assert.False(Interactable(4));
        Assert.Equal("selected", Find<Image>("ButtonsButton").sprite.name);
        Assert.Equal("normal", Find<Image>("AccelerometerButton").sprite.name);
    }

    [Fact]
    public void UnlockedLevelButtonStartsTheLevelLockedOneDoesNothing()
    {
        Click("PlayButton");
        Assert.True(Shown("LevelSelectScreen"));
        Assert.Equal("cannot click Level2Button", Do("click Level2Button"));
        Assert.Empty(Animals());

        Click("Level1Button");
        Do("wait 0.2");
        Assert.True(Shown("GamePlayScreen"));
        var animal = Assert.Single(Animals()).transform.position;
        Assert.Equal("0/1", Text("AnimalsText"));
        Assert.Equal("30/30", Text("ShotsText"));
        var marker = GameObject.Find("CarPosition_1").transform.position;
        Assert.Equal(marker.x, Car.position.x, 0.01);
        Assert.Equal(marker.z, Car.position.z, 0.01);
        Assert.Equal(0.5, Car.position.y, 0.05);
        Assert.True(Faces(Car, animal));
        Assert.True(Faces(GameObject.Find("Arrow").transform, animal, Car.position));
    }

    [Fact]
    public void CarDrivesUnderTheChosenSteering()
    {
        Click("WheelButton");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Play(1);
        var start = Car.position;
        Do("axis Vertical 1");
        Do("wait 1");
        Assert.True(Faces(Car, Car.position + (Car.position - start)));
        Assert.InRange((Car.position - start).magnitude, 10f, 20f);
        float yaw = Car.eulerAngles.y;
        Do("axis Horizontal 1");
        Do("wait 0.5");
        Assert.InRange((Car.eulerAngles.y - yaw + 360f) % 360f, 20f, 40f);
    }

    [Fact]
    public void SwitchPlacesSniperAtPlayerPositionAndBack()
    {
        Play(1);
        ToSniper();
        var player = GameObject.FindGameObjectWithTag("PlayerPosition").transform;
        Assert.True(Sniper.transform.position == player.position);
        Assert.Equal(Car.eulerAngles.y, Sniper.transform.eulerAngles.y, 0.01);
        Assert.Null(GameObject.Find("CarCamera"));
        Assert.False(Find<RCC_CarControllerV3>("Car").enabled);
        Assert.True(Shown("SniperControlView"));
        Assert.False(Shown("CarControlView"));

        ToSniper();
        Assert.Null(Sniper);
        Assert.NotNull(GameObject.Find("CarCamera"));
        Assert.True(Find<RCC_CarControllerV3>("Car").enabled);
        Assert.True(Shown("CarControlView"));
    }

    [Fact]
    public void DragTurnsTheSniperViewAndSliderZooms()
    {
        Play(1);
        ToSniper();
        float yaw = Sniper.transform.eulerAngles.y, pitch = Sniper.transform.eulerAngles.x;
        Do("drag 100 0");
        Assert.InRange((Sniper.transform.eulerAngles.y - yaw + 360f) % 360f, 5f, 90f);
        Assert.Equal(pitch, Sniper.transform.eulerAngles.x, 0.01);

        Click("ZoomButton");
        Assert.True(Shown("ZoomView"));
        Do("slide ZoomSlider 0.5");
        Assert.Equal(10f, Sniper.GetComponent<GunHanddle>().Zoom);
    }

    [Fact]
    public void EachShotCountsDown()
    {
        Play(1);
        ToSniper();
        ShootSky();
        Assert.Equal("29/30", Text("ShotsText"));
        ShootSky();
        Assert.Equal("28/30", Text("ShotsText"));
        Assert.Single(Live());
        Assert.Equal("0/1", Text("AnimalsText"));
    }

    [Fact]
    public void KilledAnimalsDieAreCountedAndAllKilledWins()
    {
        Restart(3);
        Play(3);
        ToSniper();
        var first = Live()[0];
        Shoot(Part(first, "Head").transform.position);
        Assert.Equal(AnimalAnimationState.Died, State(first));
        Assert.True(first.GetComponent<Animation>().IsPlaying("die"));
        Assert.Equal("1/2", Text("AnimalsText"));
        var next = Assert.Single(Live());
        Do("wait 1.1");
        Assert.True(Faces(GameObject.Find("Arrow").transform, next.transform.position, Sniper.transform.position));

        Shoot(Part(next, "Body").transform.position);
        Assert.Equal("2/2", Text("AnimalsText"));
        Do("wait 1.5");
        Assert.True(Shown("WonScreen"));
        Assert.Equal("100%", Text("AccuracyText"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CarInScareZoneMakesAnimalRunAndEndsTheLevel()
    {
        Play(1);
        var animal = Live()[0];
        Do("axis Vertical 1");
        for (int i = 0; i < 500 && State(animal) != AnimalAnimationState.Running; i++) Do("wait 0.02");
        Assert.Equal(AnimalAnimationState.Running, State(animal));
        Do("wait 0.5");
        Assert.False(Shown("GameOverScreen"));
        Do("wait 1");
        Assert.True(Shown("GameOverScreen"));
        Assert.Equal("Deer Got Spooked", Text("ReasonText"));
    }

    [Fact]
    public void StuckCarShowsRepairWhichPutsItBackOnTheGround()
    {
        Play(1);
        var repair = Get<GameObject>(Object.FindObjectOfType<GameViewController>(), "_repairButton");
        Car.rotation = Quaternion.Euler(0, 30, 180);
        Do("wait 2.5");
        Assert.False(repair.activeSelf);
        Do("wait 1");
        Assert.True(repair.activeSelf);

        Click("RepairButton");
        Do("wait 1");
        Assert.False(repair.activeSelf);
        Assert.Equal(0.5, Car.position.y, 0.05);
        Assert.True(Vector3.Dot(Car.up, Vector3.up) > 0.999f);
    }

    [Fact]
    public void ReplayNextLevelAndMenuWithInterstitials()
    {
        Play(1);
        Assert.Equal(1, Count("Interstitial ad shown"));
        for (int replay = 1; replay <= 3; replay++)
        {
            Car.position = Live()[0].transform.position + new Vector3(8, 0.5f, 0);
            Do("wait 1.5");
            Click("ReplayButton");
            Do("wait 0.2");
            Assert.Equal(replay < 3 ? 1 : 2, Count("Interstitial ad shown"));
            Assert.True(Shown("GamePlayScreen"));
            Assert.Equal("0/1", Text("AnimalsText"));
            Assert.Equal(0, Car.position.x, 0.01);
            Assert.Equal(1f, Time.timeScale);
        }
        KillAll();
        Click("NextLevelButton");
        Do("wait 0.2");
        Assert.Equal(3, Count("Interstitial ad shown"));
        Assert.Equal(Scenes.LevelSpacing, Car.position.x, 0.01);

        Click("PauseButton");
        Do("wait 0.5");
        Click("MenuButton");
        Do("wait 0.5");
        Assert.True(Shown("InitialScreen"));
        Assert.Equal(1f, Time.timeScale);

    }

    [Fact]
    public void BackKeyPopupTogglesAndItsButtonsWorkAndLog()
    {
        Func<GameObject> popup = () => GameObject.Find("PreClosePopup(Clone)");
        Do("key Escape");
        Assert.NotNull(popup());
        Assert.Equal(0f, AudioListener.volume);
        Do("key Escape");
        Assert.Null(popup());

        Do("key Escape");
        Click("NoButton");
        Assert.Null(popup());
        Assert.Equal(1f, AudioListener.volume);
        Do("key Escape");
        Click("RateButton");
        Assert.Null(popup());
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, UnityHost.OpenedUrls.Last());
        Do("key Escape");
        Click("YesButton");
        Assert.True(UnityHost.QuitRequested);
        foreach (var e in new[] { "ec=BackScreen&ea=Opened", "ec=Back%20Screen&ea=No%20Clicks", "ec=Back%20Screen&ea=Rate%20Clicks", "ec=Back%20Screen&ea=Yes%20Clicks" })
            Assert.Contains(UnityHost.Log, l => l.StartsWith("IAS request: http://www.google-analytics.com/collect?") && l.Contains(e));
    }

    [Fact]
    public void MoreGamesOpensTheDeveloperPage()
    {
        Click("MoreGamesButton");
        Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Assert.Single(UnityHost.OpenedUrls));
    }

    [Fact]
    public void AnimalsWalkOnTheGroundIdleThenResumeAndTurnFromObstacles()
    {
        Play(1);
        var animal = Live()[0];
        var t = animal.transform;
        Do("wait 1");
        Assert.Equal(0, t.position.y, 0.05);
        var p = t.position;
        Do("wait 1");
        Assert.Equal(AnimalAnimationState.Walking, State(animal));
        Assert.Equal(0.5, (t.position - p).magnitude, 0.02);
        Assert.True(Faces(t, t.position + (t.position - p)));

        Do("wait 3.2");
        Assert.Equal(AnimalAnimationState.Idle, State(animal));
        p = t.position;
        Do("wait 0.5");
        Assert.True(t.position == p);
        Do("wait 1.2");
        Assert.Equal(AnimalAnimationState.Walking, State(animal));

        float yaw = t.eulerAngles.y;
        Add<BoxCollider>(New("Rock", t.position + t.forward * 2f + Vector3.up * 0.5f));
        Do("wait 0.1");
        Assert.NotEqual(yaw, t.eulerAngles.y, 1);
    }

    [Fact]
    public void ArrowPointsAtTargetFromTheActivePlayer()
    {
        Play(1);
        var arrow = GameObject.Find("Arrow").transform;
        var target = Live()[0].transform;
        Car.position += new Vector3(40, 0, 0);
        Do("wait 0.02");
        Assert.True(Faces(arrow, target.position, Car.position));
        Assert.True(Find<Transform>("ArrowCamera").rotation == Find<Transform>("CarCamera").rotation);

        ToSniper();
        var sniper = Sniper.transform;
        Car.position += new Vector3(-80, 0, 0);
        sniper.rotation = Quaternion.Euler(0, 70, 0);
        Do("wait 0.02");
        Assert.True(Faces(arrow, target.position, sniper.position));
        Assert.False(Faces(arrow, target.position, Car.position));
        Assert.True(Find<Transform>("ArrowCamera").rotation == sniper.rotation);
    }

    [Fact]
    public void AnimationsRunWithTheirEvents()
    {
        var material = new Material();
        var animations = new AbstractAnimation[]
        {
            Find<CanvasAlpha>("LevelSelectScreen"),
            Add<PositionAnimation>(New("Position"), "moveTo", Vector3.one, "time", 0.2f),
            Add<RotationAnimation>(New("Rotation"), "rotateTo", new Vector3(0, 90, 0), "time", 0.2f),
            Add<TransformScaleAnimation>(New("Scale"), "scaleTo", Vector3.one * 2, "time", 0.2f),
            Add<MaterialColorAnimation>(New("Color"), "material", material, "colorTo", new Color(0, 0, 0), "time", 0.2f),
        };
        var before = new int[animations.Length];
        var after = new int[animations.Length];
        for (int i = 0; i < animations.Length; i++)
        {
            int n = i;
            animations[i].AddEvent(() => before[n]++, AnimationEventType.BEFORE_START);
            animations[i].AddEvent(() => after[n]++, AnimationEventType.AFTER_END);
            if (i > 0) animations[i].Play();
        }
        Click("PlayButton");
        Do("wait 0.1");
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, before);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, after);
        Do("wait 0.3");
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, after);

        var fadeIn = New("FadeIn");
        var group = fadeIn.AddComponent<CanvasGroup>();
        group.alpha = 0f;
        Add<CanvasAlpha>(fadeIn, "onStart", true, "alphaTo", 1f, "time", 0.2f);
        Do("wait 0.3");
        Assert.Equal(1f, group.alpha);

        var go = New("Sprite");
        var renderer = go.AddComponent<SpriteRenderer>();
        var frames = new[] { "default", "a", "b", "c" }.Select(n => { var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero); s.name = n; return s; }).ToArray();
        renderer.sprite = frames[0];
        var sprites = Add<SpriteAnimation>(go, "sprites", frames.Skip(1).ToArray());
        sprites.SetTime(0.3f);
        sprites.Play();
        Assert.Equal("a", renderer.sprite.name);
        Do("wait 0.12");
        Assert.Equal("b", renderer.sprite.name);
        Do("wait 0.3");
        Assert.Equal("c", renderer.sprite.name);
        sprites.Stop();
        Assert.Equal("default", renderer.sprite.name);

        var noise = Add<PerlinNoise>(New("Noise"), "deltaAngle", 10f, "axis", Vector3.up, "speed", 20f);
        Do("wait 0.5");
        float y = noise.transform.localEulerAngles.y;
        Assert.True(y > 0.01f && y <= 10f || y >= 350f && y < 359.99f, "jitter " + y);
        noise.Stop();
        Assert.True(noise.transform.localRotation == Quaternion.identity);

    }

    [Fact]
    public void CrossPromotionAdsShowOpenAndLog()
    {
        Do("wait 0.1");
        Assert.Equal(256, Find<Image>("MainAd").sprite.texture.width);
        Click("MainAd");
        Assert.Equal(Scenes.MainAdUrl, UnityHost.OpenedUrls.Last());
        string request = UnityHost.Log.Last(l => l.StartsWith("IAS request: "));
        string bundle = WWW.EscapeURL(Application.bundleIdentifier);
        Assert.Matches("^IAS request: http://www.google-analytics.com/collect\\?v=1&ul=english&t=event&sr=1280x720&an=" + bundle
            + "&tid=UA-XXXXXXXX-X&aid=" + bundle + "&cid=-?[0-9]+&_u=.sB&av=1.0&_v=ma1b3&ec=IAS%20Clicks&ea=" + bundle + "[^&]*main[^&]*&ev=0&el=com.example.wildrally&qt=2500&z=185$", request);

        Do("key Escape");
        Do("wait 0.1");
        Click("BackscreenAd");
        Assert.Equal(Scenes.BackscreenAdUrl, UnityHost.OpenedUrls.Last());
        Assert.Matches("ea=[^&]*backscreen[^&]*&ev=0&el=com.example.fishingtrip&", UnityHost.Log.Last(l => l.StartsWith("IAS request: ")));

        GoogleAnalytics.Instance.LogError("Boom", true);
        Assert.Matches("t=exception&.*&exd=Boom&exf=1&", UnityHost.Log.Last());
    }

    [Fact]
    public void FlyCamFollowsWaypointsInALoop()
    {
        var route = New("Route", new Vector3(0, 20, 0));
        foreach (var at in new[] { new Vector3(100, 20, 0), new Vector3(100, 20, 100) })
        {
            var waypoint = new GameObject("Waypoint").transform;
            waypoint.SetParent(route.transform, false);
            waypoint.position = at;
        }
        Add<WaypointCam>(route);
        Assert.Equal(3, WaypointCam.waypoints.Length);

        var cam = Add<FlyCam>(New("FlyCam", new Vector3(0, 20, -30)), "rotateSpeed", 3f);
        var visited = new List<int> { 0 };
        for (int i = 0; i < 5000 && visited.Count < 5; i++)
        {
            Do("wait 0.02");
            int current = Get<int>(cam, "currentWaypoint");
            if (current == visited.Last()) continue;
            Assert.True((cam.transform.position - WaypointCam.waypoints[visited.Last()].position).magnitude < 11f);
            visited.Add(current);
        }
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, visited);
    }

    [Fact]
    public void ScreenshotsWriteNumberedFiles()
    {
        string old = Environment.CurrentDirectory, dir = Path.Combine(Path.GetTempPath(), "hunting-shots-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir;
        try
        {
            Add<CaptureScreenshot>(New("Capture"), "screenshotName", "capture.png");
            Add<MakeStoreScreenShots>(New("Store"), "screenShotName", "store");
            Do("wait 0.02");
            Do("key Space");
            Assert.True(File.Exists("capture.png"));
            Assert.True(File.Exists("3store.png"));
            Do("key RightCommand");
            Do("wait 0.5");
            Assert.Equal(Enumerable.Range(3, 12).Select(n => n + "store.png").OrderBy(n => n),
                Directory.GetFiles(dir, "*store.png").Select(Path.GetFileName).OrderBy(n => n));
        }
        finally
        {
            Environment.CurrentDirectory = old;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void FrameRateIsSetTestLogsAndRoadGetsUVs()
    {
        var go = New("FrameRate");
        Add<SetApplicationFrameRate>(go, "frameRate", 30);
        Do("wait 0.02");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Null(go.GetComponent<SetApplicationFrameRate>());

        Add<Test>(New("Test"), "value", 2.6f);
        Do("drag 0 0");
        Assert.Single(UnityHost.Log, "3  3");

        var mesh = new Mesh { vertices = new[] { new Vector3(1, 2, 3), new Vector3(-4, 5, 6) } };
        Add<RoadCreator>(New("Road")).UnwrapMesh(mesh);
        Assert.Equal(new[] { new Vector2(1, 3), new Vector2(-4, 6) }, mesh.uv);
    }
}
