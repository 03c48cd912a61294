// The build's scenes as code, in build order: each creates the objects its scene holds and sets
// what Unity's inspector would. Art set in the inspector is a blank placeholder texture.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder creates its scene's GameObjects, which register themselves with Engine when
/// constructed, and fills the public fields the scripts read. Engine.Boot takes Build; when it
/// loads an index, it runs that entry's builder and then sends Awake to the objects the builder
/// made. Each piece of art is a 1×1 texture named for its role, so the printed GUI lines show which
/// art is drawn.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The array index is the build index. Boot loads mainmenu at 0, levels 1 to 6 share one
    /// builder, and levelselection is 7. The names are what loading a level by name matches.
    /// </summary>
    public static readonly (string name, Action build)[] Build =
    {
        ("mainmenu", MainMenu), ("1", Level), ("2", Level), ("3", Level), ("4", Level), ("5", Level), ("6", Level),
        ("levelselection", LevelSelection)
    };

    private static void MainMenu()
    {
        MainMenuOld menu = Wire(new GameObject("MainMenu", typeof(AudioSource)).AddComponent<MainMenuOld>());
        // Each argument's position is its index in customStyles, and null gives a style with no
        // background.
        menu.guiSkin = Skin(null, "play", "controls", "roundButton", "moreGames", "foodPanel", null, "yes", "no");
    }

    private static void LevelSelection() => Wire(new GameObject("LevelSelection", typeof(AudioSource)).AddComponent<LevelsScript>());

    private static void Level()
    {
        // Named Car so Host.Run can find it. The Rigidbody and AudioSource give the component's
        // rigidbody and audio lookups something to return.
        PlayerCar_Script car = new GameObject("Car", typeof(Rigidbody), typeof(AudioSource)).AddComponent<PlayerCar_Script>();
        car.FrontLeftWheel = new GameObject("FrontLeftWheel").AddComponent<WheelCollider>();
        car.FrontRightWheel = new GameObject("FrontRightWheel").AddComponent<WheelCollider>();
        car.GearRatio = new[] { 4f, 3f, 2f, 1.5f, 1f };
        car.race = new GameObject("race").AddComponent<GUITexture>();
        car.brake = new GameObject("brake").AddComponent<GUITexture>();
        car.mySkin = Skin(null, "pauseButton", "pauseMenu", "resume", "retry", "menu", "gameOver", null, null, "foodPanel", null, "winScreen", "next");
        // Each pickup gets a Collider and a tag, so a trigger or collide command can send it to
        // the car.
        car.pizzaa = new[]
        {
            Thing("Pizza1", "PizzaCollider"), Thing("Pizza2", "PizzaCollider"), Thing("Donut1", "DonetCollider"),
            Thing("Donut2", "DonetCollider"), Thing("IceCream1", "IceCreamCollider"), Thing("IceCream2", "IceCreamCollider")
        };
        car.WinEffect1 = new GameObject("WinEffect1");
        car.CarDemage = new GameObject("CarDemage");
        car.BrakeLight = new GameObject("BrakeLight");
        Thing("WinPoint", "Untagged");
        Thing("Obstacle", "Colliders");
        new GameObject("Fps").AddComponent<ShowFps>();
    }

    private static GameObject Thing(string name, string tag) => new GameObject(name, typeof(Collider)) { tag = tag };

    private static Texture2D Art(string name) => new Texture2D(1, 1) { name = name };

    private static GUISkin Skin(params string[] backgrounds) =>
        new GUISkin { customStyles = backgrounds.Select(b => new GUIStyle { normal = { background = b == null ? null : Art(b) } }).ToArray() };

    /// <summary>Sets each public texture to a placeholder named after the field, and each public GUIStyle, which Unity never leaves null.</summary>
    private static T Wire<T>(T script)
    {
        // GetFields returns public fields only. A field of any other type, Texture included, is
        // left as the script set it, while a matching field's initializer value is overwritten.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Texture2D))
            {
                field.SetValue(script, Art(field.Name));
            }
            else if (field.FieldType == typeof(GUIStyle))
            {
                field.SetValue(script, new GUIStyle { normal = { background = Art(field.Name) } });
            }
        }

        return script;
    }
}
