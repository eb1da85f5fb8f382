using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// one class, so that the tests run one at a time: the game keeps static singletons
public class RaceTests
{
    readonly StringWriter log = new StringWriter();
    LineCarControl car => GameMgr.Instance.lineCarControl;

    /// <summary>
    /// Console output is captured so Played can count the stub's play lines; axes are cleared so
    /// input from an earlier test is gone.
    /// </summary>
    public RaceTests()
    {
        Console.SetOut(log);
        Input.axes.Clear();
        RaceScene.Load();
    }

    /// <summary>
    /// Fifty 0.02 s frames a second: 0.02 runs one frame, 1.5 runs 75.
    /// </summary>
    void Run(float seconds, float vertical = 0, float fire = 0)
    {
        Input.axes["Vertical"] = vertical;
        Input.axes["Fire1"] = fire;
        for (int frame = 0; frame < seconds * 50; frame++) RaceScene.Step(0.02f);
    }

    int Played(string clip) => log.ToString().Split('\n').Count(line => line.Trim() == "play " + clip);

    [Fact]
    public void RaceStartSpawnsTheCurrentCar()
    {
        Run(0.02f);
        var stats = CarManager.Instance.currentCar;
        Assert.Same(RaceScene.prefab, RaceScene.gamePlay.GetComponent<GamePlay>().spawnParent.play);
        Assert.Same(RaceScene.prefab.GetComponent<LineCarControl>(), car);
        Assert.Equal((stats.maxSpeed, stats.acc, stats.brake, stats.fuel), (car.MaxSpeed, car.Acc, car.Brake, car.Fuel));
        Assert.Contains(car.lineCarAudio.source, SetManager.Instance.audioList);
        Assert.Contains(RaceScene.gamePlay.GetComponent<AudioSource>(), SetManager.Instance.audioList);
        Assert.Equal(1, Played("Sounds/engine"));
        Assert.Equal(1, Played("Music/race"));
        // The menu music must stop once the race starts.
        Assert.False(SoundManager.Instance.bgm.isPlaying);
        Assert.True(admob.Admob.Instance.bannerUp);
    }

    [Fact]
    public void AcceleratorTakesTheCarThroughTheGearsToTopSpeed()
    {
        Run(8, 1);
        Assert.Equal(4, car.m_GearNum);
        Assert.Equal(car.MaxSpeed, car.CurrentSpeed, 0.01);
        var z = car.transform.position.z;
        Run(1, 1);
        // Speed is in km/h: at 180, one second covers 50 units.
        Assert.Equal(car.MaxSpeed / 3.6f, car.transform.position.z - z, 1);
    }

    [Fact]
    public void WheelControlTurnsTheSteeringWheel()
    {
        Run(0.02f);
        car.wheelControl = true;
        Input.axes["Horizontal"] = 1;
        Run(1);
        var wheel = (Transform)typeof(LineCarControl).GetField("steeringWheel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(car);
        // The wheel ends at -45 degrees, which eulerAngles reads back as 315.
        Assert.Equal(315, wheel.localEulerAngles.z, 0);
    }

    [Fact]
    public void NitroBoostsWhileFuelLasts()
    {
        Run(1, 0, 1);
        Assert.True(car.CurrentSpeed > 60);
        Assert.True(car.fullAudioSource.isPlaying);
        Run(1.5f, 0, 1);
        Assert.False(car.useFull);
        Assert.False(car.fullAudioSource.isPlaying);
        Assert.Equal(1, Played("Sounds/dq"));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void TouchingAnAiCarEndsTheRaceWhenMuchFaster(float aiSpeed, bool crash)
    {
        RaceScene.ai.transform.position = new Vector3(0, 0, 10);
        RaceScene.ai.GetComponent<CarAI>().speed = aiSpeed;
        Run(2);
        Assert.Equal(crash, GameMgr.Instance.over);
        Assert.Equal(!crash, car.lineCarAudio.source.isPlaying);
    }

    [Fact]
    public void StayingOnAWallScrapesAgain()
    {
        // On the car's line the contact never breaks, so the scrape must repeat under
        // OnCollisionStay.
        RaceScene.wall.transform.position = Vector3.zero;
        Run(3);
        Assert.Equal(3, Played("Sounds/ZQ"));
    }

    [Fact]
    public void GameOverSlidesTheBodyBack()
    {
        Run(3, 1);
        GameMgr.Instance.over = true;
        Run(2);
        Assert.True(car.Body.localPosition.z < -9);
        Assert.InRange(car.CurrentSpeed / 3.6f, 1, 2);
    }

    [Fact]
    public void GarageCarWakesWithCameraAndHandOff()
    {
        RaceScene.Load("Garage");
        // Instantiate activates the inactive prefab, so Awake runs only here.
        var garageCar = (GameObject)UnityEngine.Object.Instantiate(RaceScene.prefab, Vector3.zero, Quaternion.identity);
        var control = garageCar.GetComponent<LineCarControl>();
        Assert.False(control.cameraObj.activeSelf || control.handObj.activeSelf);
    }

    [Fact]
    public void LeavingTheRaceRemovesTheBanner()
    {
        // One frame first so GamePlay's Start has run.
        Run(0.02f);
        UnityEngine.Object.Destroy(RaceScene.gamePlay);
        Assert.False(admob.Admob.Instance.bannerUp);
    }

    [Fact]
    public void OnlyACompletedVideoIsRewarded()
    {
        var events = new List<string>();
        var vungle = Mad.Instance.plugins.OfType<PluginVungle>().Single();
        // completeView is static, so it is set before each call.
        Vungle.completeView = true;
        vungle.ShowVideo((name, msg) => events.Add(name));
        Vungle.completeView = false;
        vungle.ShowVideo((name, msg) => events.Add(name));
        Assert.Equal(new[] { admob.AdmobEvent.onRewarded, admob.AdmobEvent.onAdClosed, admob.AdmobEvent.onAdClosed }, events);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(-1)]
    public void SpeedFallsToTheFloorInFirstGear(float vertical)
    {
        Run(3, 1);
        Run(9, vertical);
        Assert.Equal(0, car.m_GearNum);
        Assert.Equal(28, car.CurrentSpeed, 0);
    }

    [Fact]
    public void ReopeningThePlayingEngineSoundDoesNotRestartIt()
    {
        Run(0.02f);
        car.OpenAudioSource(true);
        // Opening again while playing must not log a second play.
        Assert.Equal(1, Played("Sounds/engine"));
    }
}
