// Unity's part of the game: boots the build's scenes and turns typed commands into frames, input
// and what the physics engine would report. Program.cs and the tests both drive the game here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Splits a command into words, turns every word after the first into a number or NaN, and takes
/// the first case whose guard holds. Start must run before Run: it forgets held fingers and boots
/// scene 0. Only wait, click, key and touch run frames, through Step. Tilt and wheels only set
/// values that the next frame reads, and trigger and collide deliver a physics message at once,
/// outside any frame. Held fingers stay in a dictionary between commands and are replayed into
/// every frame.
/// </summary>
public static class Host
{
    public const string Usage = "usage: wait SECONDS | click X Y | key NAME | touch FINGER PHASE X Y | tilt X | wheels RPM SPEED | trigger NAME | collide NAME | show";

    /// <summary>
    /// Touches still down, keyed by finger id; Step replays them each frame and drops each one once
    /// it ends.
    /// </summary>
    private static readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();

    public static void Start()
    {
        fingers.Clear();
        Engine.Boot(Scenes.Build);
    }

    /// <summary>Runs one command; prints the usage line when it is unknown or a number is bad.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word that is not a number becomes NaN, so the guards below can reject it: "click 10 x"
        // gives [10, NaN], numbers(2) fails and the usage line prints.
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
        // True only for exactly count arguments, all numeric, so "wait" alone or "wait 1 2" falls
        // through to the usage line.
        bool numbers(int count) => n.Length == count && !n.Any(float.IsNaN);
        GameObject car = GameObject.Find("Car");
        // Looked up only for two-word commands; an unknown or inactive name leaves it null, which
        // sends trigger and collide on to the case that explains why.
        GameObject target = words.Length == 2 ? GameObject.Find(words[1]) : null;
        // A case whose guard fails falls on to the later cases and ends at default.
        switch (words.FirstOrDefault())
        {
            // An empty or all-space line has no words, so it is ignored without printing anything.
            case null:
                break;
            case "wait" when numbers(1) && n[0] >= 0:
                // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, while
                // wait 0.005 gives 0.3, which rounds to 0 and runs none.
                for (int i = (int)Math.Round(n[0] * 60); i > 0; i--)
                {
                    Step();
                }

                break;
            case "click" when numbers(2):
                Step(click: new Vector2(n[0], n[1]));
                break;
            // IsDefined is needed because TryParse also accepts a bare number, so "key 5" would
            // otherwise pass as an undefined key code.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                Step(key);
                break;
            // Testing words.Length first keeps n[2] and n[3], the X and Y, in range. The phase
            // word sits in n[1] as NaN and is not tested. A new touch for a finger id replaces
            // that finger's held touch.
            case "touch" when words.Length == 5 && Enum.TryParse(words[2], out TouchPhase phase) && Enum.IsDefined(phase)
                    && int.TryParse(words[1], out int finger) && !float.IsNaN(n[2]) && !float.IsNaN(n[3]):
                fingers[finger] = new Touch { fingerId = finger, phase = phase, position = new Vector2(n[2], n[3]) };
                Step();
                break;
            case "tilt" when numbers(1):
                // Only x is kept and y and z go back to zero; no frame runs until the next
                // frame-running command.
                Input.acceleration = new Vector3(n[0], 0, 0);
                break;
            // car converts to false when no active Car exists, as in the menus. Both front wheels
            // get the same rpm, and the speed is set on z only.
            case "wheels" when numbers(2) && car:
                PlayerCar_Script script = car.GetComponent<PlayerCar_Script>();
                script.FrontLeftWheel.rpm = script.FrontRightWheel.rpm = n[0];
                car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, n[1]);
                break;
            case "trigger" when car && target:
                Engine.Send(car, "OnTriggerEnter", target.GetComponent<Collider>());
                break;
            case "collide" when car && target:
                Engine.Send(car, "OnCollisionEnter", new Collision(target));
                break;
            // Reached only after the case above failed for a two-word command, so either there is
            // no car or no active object has that name. "trigger" with no name still falls to
            // default.
            case "trigger" or "collide" when words.Length == 2:
                Console.WriteLine(car ? "nothing active is named " + words[1] : "no car in this scene");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>One frame; each finger that began stays down as Stationary until its Ended or Canceled frame.</summary>
    private static void Step(KeyCode? key = null, Vector2? click = null)
    {
        Input.touches = fingers.Values.ToArray();
        Engine.Frame(key, click);
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                fingers.Remove(touch.fingerId);
            }
            else
            {
                fingers[touch.fingerId] = new Touch { fingerId = touch.fingerId, phase = TouchPhase.Stationary, position = touch.position };
            }
        }
    }

    /// <summary>
    /// Prints what the last frame drew, then each live object with its wheel, audio, text and
    /// texture values, then the time scale and the audio pause. After tilt or wheels, which run no
    /// frame, the GUI lines still come from the frame before.
    /// </summary>
    private static void Show()
    {
        foreach (string drawn in GUI.Drawn)
        {
            Console.WriteLine("gui: " + drawn);
        }

        foreach (GameObject gameObject in Engine.Objects)
        {
            string line = "object: " + gameObject.name + (gameObject.activeSelf ? " active" : " inactive");
            if (gameObject.GetComponent<WheelCollider>() is WheelCollider wheel)
            {
                line += $" motor {wheel.motorTorque:0.##} brake {wheel.brakeTorque:0.##} steer {wheel.steerAngle:0.##}";
            }

            if (gameObject.GetComponent<AudioSource>() is AudioSource audio)
            {
                line += $" pitch {audio.pitch:0.###}";
            }

            if (gameObject.guiText is GUIText text)
            {
                line += " text \"" + text.text + "\"";
            }

            if (gameObject.GetComponent<GUITexture>() is GUITexture texture)
            {
                // texture may be null, which prints an empty name.
                line += " texture " + texture.texture?.name + " " + texture.pixelInset;
            }

            Console.WriteLine(line);
        }

        Console.WriteLine("timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause);
    }
}
