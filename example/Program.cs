// Plays Unity's part on the stand-in in stubs/: builds each scene's objects when it loads, turns typed
// lines (KEY [SECONDS]) into input and runs frames, 60 a second.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static GameObject truss, magnet, water, car;

    /// <summary>
    /// The static constructor runs before Main, Begin or the first use of any field, so Build is
    /// hooked before any scene load takes effect.
    /// </summary>
    static Program()
    {
        SceneManager.sceneLoaded += Build;
    }

    public static void Main()
    {
        Begin("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(line));
        }
    }

    public static void Begin(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only queues the name; this frame applies it, which clears the old objects,
        // calls Build, and runs Start and a first Update on the new scripts.
        Engine.Step(1 / 60f);
    }

    static void Build(Scene scene)
    {
        // Every scene, the menu included, gets a MainCamera object with SceneLogic, because the
        // load has just cleared all objects.
        new GameObject { tag = "MainCamera" }.AddComponent<SceneLogic>();
        // Non-level scenes leave all four fields null; Status tests truss and splash tests car for
        // that.
        truss = magnet = water = car = null;
        if (!scene.name.StartsWith("Level"))
        {
            return;
        }
        truss = Body(4.5f);
        truss.AddComponent<TrussControler>();
        magnet = Body(2);
        magnet.AddComponent<PointEffector2D>();
        magnet.AddComponent<AudioSource>();
        magnet.AddComponent<ParticleSystem>();
        magnet.AddComponent<MagnetController>();
        water = new GameObject { tag = "Water" };
        water.AddComponent<Collider2D>();
        water.AddComponent<BuoyancyEffector2D>();
        water.AddComponent<AudioSource>();
        WaterScript waterScript = water.AddComponent<WaterScript>();
        waterScript.win = new AudioClip();
        waterScript.fail = new AudioClip();
        car = new GameObject { tag = "Car" };
        car.transform.position = new Vector3(3, -1, 0);
        CarScript carScript = car.AddComponent<CarScript>();
        carScript.carRoot = car;
        // The explosion template is itself a live object at the origin, so
        // FindGameObjectsWithTag("Explosion") also returns it.
        carScript.explosion = new GameObject { tag = "Explosion" };
    }

    static GameObject Body(float y)
    {
        GameObject body = new GameObject();
        body.transform.position = new Vector3(0, y, 0);
        body.AddComponent<Rigidbody2D>().mass = 100;
        return body;
    }

    // Holds KEY for SECONDS (one frame at least), says what the scripts did, then lets go in one frame.
    public static string Play(string line)
    {
        // A blank line gives no words and runs as wait. A missing or unparsable time leaves
        // seconds at 0, which still runs one frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string key = words.Length > 0 ? words[0] : "wait";
        float seconds = 0;
        if (words.Length > 1)
        {
            float.TryParse(words[1], CultureInfo.InvariantCulture, out seconds);
        }
        switch (key)
        {
            case "left": Input.SetAxis("Horizontal", -1); break;
            case "right": Input.SetAxis("Horizontal", 1); break;
            case "up": Input.SetAxis("Vertical", 1); break;
            case "down": Input.SetAxis("Vertical", -1); break;
            // The typed word is lowercase but the button is Jump, so key is swapped here so that
            // the later Release matches the press.
            case "jump": key = "Jump"; Input.Press(key); break;
            case "return": case "r": Input.Press(key); break;
            case "menu": GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneLogic>().MenuScreen(); break;
            // Once the car is destroyed this does nothing, although the field still holds it,
            // since Trigger only reaches objects still in the scene.
            case "splash": if (car != null) Engine.Trigger(car, water.GetComponent<Collider2D>()); break;
            case "wait": break;
            // Returns before any frame runs, so no input is left set.
            default: return "unknown key: " + key;
        }
        // For example, "wait 3.5" runs Round(210) = 210 frames, and "jump" runs 1.
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds * 60)); frame++)
        {
            Engine.Step(1 / 60f);
        }
        // The status is read while the key is still held, before the release frame below.
        string status = Status();
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.Release(key);
        // Step clears presses at its end, so only the first held frame saw the press; this frame
        // lets scripts see the release.
        Engine.Step(1 / 60f);
        return status;
    }

    static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        // Menu and End have no level objects, so only the scene name is returned.
        if (truss == null)
        {
            return scene;
        }
        BuoyancyEffector2D flow = water.GetComponent<BuoyancyEffector2D>();
        // The invariant culture applies to every hole, so decimals print with a dot, as in
        // truss.x=0.00.
        return string.Create(CultureInfo.InvariantCulture,
            $"{scene} truss.x={truss.transform.position.x:0.00} magnet.y={magnet.transform.position.y:0.00}"
            + $" pull={magnet.GetComponent<PointEffector2D>().forceMagnitude} particles={magnet.GetComponent<ParticleSystem>().emission.rateOverTime}"
            + $" sound={(magnet.GetComponent<AudioSource>().isPlaying ? "on" : "off")} water.y={water.transform.position.y:0.00}"
            + $" flow={flow.flowMagnitude}@{flow.flowAngle} cars={GameObject.FindGameObjectsWithTag("Car").Length}");
    }
}
