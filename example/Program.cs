// The host example: does the part that the scene files and the engine's player do in Unity. It
// builds each scene's objects when the game asks for it, takes one command a line from standard
// input, runs a frame after each and prints the scene as text, the renderer's stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Start runs before the first read, so the title scene is built and printed before any
        // input arrives.
        Start();
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>Starts the game anew at the title screen.</summary>
    public static void Start()
    {
        // Load calls BuildScene at once, so the callback must be in place before it.
        Engine.BuildScene = Build;
        // Load drops every object, kept ones too, so each call to Start begins a fresh game; the
        // tests rely on this between rounds.
        Engine.Load("Title");
        Print();
    }

    /// <summary>key KEY, type TEXT, click METHOD, frames N, collide A B or trigger A B; then a frame.</summary>
    public static void Command(string line)
    {
        // Only the first space splits, so "type my song.wav" gives the argument "my song.wav";
        // pair splits that again, so "collide Meteor(Clone) Player" gives the two names. An empty
        // line gives the command "" and falls to the default case.
        var words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        var pair = argument.Split(' ');
        switch (words[0])
        {
            case "key":
                // A name that is not a KeyCode makes Enum.Parse throw; a parsed key stays held
                // only for the frame that follows, since Step clears the held keys.
                Engine.Hold(Enum.Parse<KeyCode>(argument));
                break;
            case "type":
                foreach (var o in Engine.Objects.Where(o => o.GetComponent<InputField>() != null)) o.GetComponent<InputField>().text = argument;
                break;
            case "click":
                // The snapshot lets a clicked method create objects without breaking the loop;
                // every component of every object that has a method of that name gets the call.
                foreach (var o in Engine.Objects.ToArray()) o.SendMessage(argument);
                break;
            case "frames":
                // The frame after the switch comes on top of these, so "frames 3" runs four frames
                // and "frames 0" runs one.
                for (int i = 0; i < int.Parse(argument); i++) Engine.Step();
                break;
            case "collide":
                // Nothing is sent when the first name is not found; a missing second name gives a
                // collision whose gameObject is null.
                GameObject.Find(pair[0])?.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find(pair[1]) });
                break;
            case "trigger":
                // The second object's Collider2D is passed, or null if that object or its collider
                // is missing.
                GameObject.Find(pair[0])?.SendMessage("OnTriggerEnter2D", GameObject.Find(pair[1])?.GetComponent<Collider2D>());
                break;
            default:
                Console.WriteLine("commands: key KEY, type TEXT, click METHOD, frames N, collide A B, trigger A B");
                // An unknown command runs no frame and prints no scene.
                return;
        }
        // The frame runs the effect of the command, and a scene change queued in it is built
        // before the print.
        Engine.Step();
        Print();
    }

    static void Print()
    {
        Console.WriteLine("scene " + Engine.Scene);
        foreach (var o in Engine.Objects)
        {
            var p = o.transform.position;
            var renderer = o.GetComponent<SpriteRenderer>();
            // Objects without a SpriteRenderer print no sprite part; a renderer with no sprite
            // prints "none".
            string sprite = renderer == null ? "" : $" sprite {renderer.sprite?.name ?? "none"} {(renderer.enabled ? "shown" : "hidden")}";
            // Coordinates show at most three decimals, so the player prints as "  Player (10, 0.5)
            // layer 0".
            Console.WriteLine($"  {o.name} ({p.x:0.###}, {p.y:0.###}) layer {o.layer}{sprite}");
        }
    }

    static void Build(string scene)
    {
        // A scene name not listed here builds nothing and leaves the scene empty.
        switch (scene)
        {
            case "Title":
                new GameObject("Title").AddComponent<ToOtherSceneScript>();
                break;
            case "Choose Music Menu":
                var music = new GameObject("MusicSource");
                // The AudioSource comes first, so it already exists when MusicSourceScript's Awake
                // runs; AddComponent calls Awake at once for objects in the scene.
                music.AddComponent<AudioSource>();
                var loader = new GameObject("Menu").AddComponent<MusicLoader>();
                loader.msource = music.AddComponent<MusicSourceScript>();
                loader.inputField = new GameObject("InputField").AddComponent<InputField>();
                loader.debug = new GameObject("Debug").AddComponent<Text>();
                // The menu object carries both MusicLoader and LoadMainGame, so "click LoadMusic"
                // and "click LoadMain" both reach it.
                loader.gameObject.AddComponent<LoadMainGame>();
                break;
            case "GGJ":
                BuildRound();
                break;
            case "Win":
            case "Lose":
                // Win and Lose are built alike, each with one object named after the scene.
                new GameObject(scene).AddComponent<GameOverSceneLoader>();
                break;
        }
    }

    static void BuildRound()
    {
        var sky = new GameObject("Background");
        sky.AddComponent<SpriteRenderer>();
        var daytime = sky.AddComponent<DayTimeScript>();
        daytime.manha = new Sprite("manha");
        daytime.tarde = new Sprite("tarde");
        daytime.noite = new Sprite("noite");

        // The column is made as a prefab, outside the scene; only its copies made by Instantiate
        // appear, named "WaterColumn(Clone)", which is what the tests look for.
        var column = new GameObject("WaterColumn", true) { tag = "Water" };
        var surface = column.AddComponent<SpriteRenderer>();
        surface.sprite = new Sprite("agua");
        // The renderer holds only the values it is given, so the bounds are set by hand to 1 by 1.
        surface.bounds.size = new Vector3(1, 1);
        column.AddComponent<Rigidbody2D>();
        column.AddComponent<Collider2D>();
        column.AddComponent<Spring>().evaluate = AnimationCurve.Linear(0, 0.05f, 1, 0.05f);

        var water = new GameObject("Water");
        water.AddComponent<AudioSourceLoudnessTester>();
        var waves = water.AddComponent<WaterScript>();
        waves.reference = column;
        waves.waterSize = 20;
        waves.spread = 0.02f;
        waves.wave = AnimationCurve.Linear(0, 0, 1, 1);
        waves.amplitude = 0.2f;
        waves.waveOriginOffset = 2;
        waves.waveInterpolationOffset = 4;

        // The meteor is a prefab as well; the spawner's copies appear as "Meteor(Clone)".
        var meteor = new GameObject("Meteor", true);
        meteor.AddComponent<SpriteRenderer>().sprite = new Sprite("meteoro");
        meteor.AddComponent<Rigidbody2D>();
        meteor.AddComponent<Collider2D>();
        var fall = meteor.AddComponent<MeteoroScript>();
        fall.colliderDestroyDelay = 0.5f;
        fall.objDestroyDelay = 1;

        var spawner = new GameObject("MeteorSpawner");
        // The tests expect spawned meteors at this height, y = 8, with x between 5 and 15.
        spawner.transform.position = new Vector3(5, 8);
        var spawn = spawner.AddComponent<MeteorSpawnScript>();
        spawn.meteoro = meteor;
        spawn.initialDelay = 2;
        spawn.delay = 1;

        // The player gets a collider and the loss check but no Rigidbody2D, so nothing moves it.
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(10, 0.5f);
        player.AddComponent<Collider2D>();
        player.AddComponent<GameOverDetect>();
    }
}
