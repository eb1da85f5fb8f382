// The engine's part: what the race scene and the car prefab hold in the editor, and the physics' contacts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the scene by hand and fakes physics with box overlaps.
/// </summary>
public static class RaceScene
{
    public static GameObject gamePlay, prefab, ai, wall;
    static readonly HashSet<GameObject> touching = new HashSet<GameObject>();

    static AudioClip Clip(string path)
    {
        var clip = new AudioClip { name = path };
        Resources.items[path] = clip;
        return clip;
    }

    static Transform Part(string name) => new GameObject(name).transform;

    /// <summary>
    /// LoadScene empties the object list, so it must come first; clearing touching makes the first
    /// contact send OnCollisionEnter.
    /// </summary>
    public static void Load(string scene = "Race")
    {
        SceneManager.LoadScene(scene);
        touching.Clear();
        // Under Sounds/ so SoundManager.PlayAudio finds them by bare name.
        foreach (var sound in new[] { "dq", "ZQ", "Collsion" }) Clip("Sounds/" + sound);

        var sounds = new GameObject("SoundManager");
        var menu = sounds.AddComponent<AudioSource>();
        menu.clip = Clip("Music/menu");
        sounds.AddComponent<SoundManager>().bgm = menu;
        menu.Play();

        prefab = new GameObject(CarManager.Instance.currentCar.name);
        // Inactive so no behaviour wakes before its fields are set; Instantiate activates it.
        prefab.SetActive(false);
        Resources.items[prefab.name] = prefab;
        var engine = prefab.AddComponent<AudioSource>();
        engine.clip = Clip("Sounds/engine");
        engine.loop = true;
        prefab.AddComponent<LineCarAudio>().source = engine;
        var car = prefab.AddComponent<LineCarControl>();
        car.Body = Part("Body");
        typeof(LineCarControl).GetField("steeringWheel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(car, Part("SteeringWheel"));
        car.speedPointer = Part("SpeedPointer");
        car.speedPointer.localEulerAngles = new Vector3(0, 0, 120);
        car.gearPointer = Part("GearPointer");
        car.cameraObj = new GameObject("Camera");
        car.handObj = new GameObject("Hand");
        car.bodyRotationX = 3;
        car.bodyRotationY = 10;
        car.bodyRotationZ = 5;
        car.bodyRotationSpeed = 5;
        car.pitch = 0.3f;
        car.camerZ = 0.2f;

        ai = new GameObject("AI") { tag = "AI" };
        ai.AddComponent<CarAI>().speed = 2;
        ai.transform.position = new Vector3(0, 0, 465);
        wall = new GameObject("Wall") { tag = "Wall" };
        wall.transform.position = new Vector3(5, 0, 0);

        gamePlay = new GameObject("GamePlay");
        var game = gamePlay.AddComponent<GamePlay>();
        game.spawnParent = new GameObject("SpawnParent").AddComponent<SpawnParent>();
        game.bgMusic = Clip("Music/race");
    }

    // one frame, then OnCollisionEnter or OnCollisionStay for each body that the car touches
    public static void Step(float deltaTime)
    {
        Engine.Frame(deltaTime);
        var car = gamePlay.GetComponent<GamePlay>().spawnParent.play;
        // A half-length of 1e6 makes the wall run the whole track; with x 5 it touches while the
        // car's x is between 4 and 6.
        foreach (var (body, halfWidth, halfLength) in new[] { (wall, 1f, 1e6f), (ai, 2f, 4f) })
        {
            var d = body.transform.position - car.transform.position;
            // Leaving forgets the body, so the next touch enters again.
            if (Math.Abs(d.x) >= halfWidth || Math.Abs(d.z) >= halfLength)
                touching.Remove(body);
            else
                car.SendMessage(touching.Add(body) ? "OnCollisionEnter" : "OnCollisionStay", new Collision { gameObject = body });
        }
    }
}
