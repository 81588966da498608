// Plays the engine's part for the game's scripts: builds a stage's objects with the scripts
// attached, as its scene would, then runs the stand-in's frames on the lines of standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Any name other than splash or menu builds the game stage, so no argument, "game" and an unknown
// name all give the same scene.
Stages.Build(args.Length > 0 ? args[0] : "game");
// Ends at the end of input or as soon as Step reports a loaded scene or a quit request; all the
// work is in the condition.
for (string line; (line = Console.ReadLine()) != null && Stages.Step(line);) { }

public static class Stages
{
    public static void Build(string stage)
    {
        // Clear resets the shared scene, clock, input, loadedScene and quitRequested; without it a
        // second Build in one process would keep the last stage's objects, and Step would report
        // the stage ended at once.
        Engine.Clear();
        if (stage == "splash")
        {
            var splash = Make("Splash", 0, 0, typeof(Image), typeof(SplashMode), typeof(ImgToImg));
            // The level of 1 is the build index the splash test expects LoadScene to receive.
            splash.GetComponent<SplashMode>().splash = splash.GetComponent<Image>();
            splash.GetComponent<SplashMode>().level = 1;
        }
        else if (stage == "menu")
        {
            var menu = Make("Menu", 0, 0, typeof(SelectOnInput)).GetComponent<SelectOnInput>();
            menu.eventSystem = Make("EventSystem", 0, 0, typeof(EventSystem)).GetComponent<EventSystem>();
            // Play sits above the menu's origin and Quit below it; the test's first UpArrow
            // expects Play, the object given as selectedObject.
            menu.selectedObject = Make("Play", 0, 1, typeof(LoadSceneOnClick));
            Make("Quit", 0, -1, typeof(QuitOnClick));
            var volume = Make("Volume", 0, -2, typeof(Slider), typeof(AudioSource), typeof(VolumeSound)).GetComponent<VolumeSound>();
            // The slider and the audio source live on the one Volume object, so "Volume.value" and
            // "Volume.VolumeController" lines both reach them by that name.
            volume.volumeSlider = volume.GetComponent<Slider>();
            volume.volumeAudio = volume.GetComponent<AudioSource>();
        }
        else
        {
            // The game's scripts ride on the object named EventSystem, which tests and input lines
            // look up by that name; in this stage it carries no EventSystem component.
            var events = Make("EventSystem", 0, 0, typeof(Swapper), typeof(Artefact), typeof(StartGame), typeof(UIBehaviour));
            // The Artefact object stays active in the scene as the template that Instantiate
            // copies into "Artefact(Clone)".
            events.GetComponent<Artefact>().artefact = Make("Artefact", 0, 0, typeof(SpriteRenderer));
            // Character1 starts below y 0.5 for its opening walk; the others stand 3 to 5 units from where it ends.
            float[] xs = { 0, 3, 5, 0 }, ys = { -2.5f, 0.5f, 0.5f, 4.5f };
            for (int i = 0; i < 4; i++)
                Make("Character" + (i + 1), xs[i], ys[i], typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D),
                    typeof(Collider2D), typeof(PlayerBehaviour), typeof(TriggerWinner));
            var camera = Make("Main Camera", 0, -2.5f, typeof(CameraController));
            // Make always sets z to 0, so the camera is moved back to z -10 here; CameraController
            // keeps that z while it follows x and y.
            camera.transform.position = new Vector3(0, -2.5f, -10);
            // Set before any frame, so the first LateUpdate has a player to read; left null, that
            // LateUpdate would throw.
            camera.GetComponent<CameraController>().setPlayer(GameObject.Find("Character1"));
            // The target stays null here, so the stub's Update leaves Monster in place until one
            // is assigned; 1.5 units a second is 0.03 units a frame.
            Make("Monster", -24, -18, typeof(Collider2D), typeof(AIDestinationSetter), typeof(MonsterScript))
                .GetComponent<AIDestinationSetter>().speed = 1.5f;
            Make("Sprite", -24, -18, typeof(Animator));
            // i from 1 to 4 puts Fill1 to Fill4 at x -7, -6, -5 and -4, all at y 8.
            for (int i = 1; i <= 4; i++) Make("Fill" + i, -8 + i, 8, typeof(Image));
            // Colliders are circles of radius 0.5, so a character touches Exit once its centre
            // comes within 1 unit of (-6, 0.5).
            Make("Exit", -6, 0.5f, typeof(Collider2D));
            Make("Artefact_pillier", 0, 1.5f);
        }
    }

    /// <summary>
    /// The GameObject constructor adds the Transform and registers the object, so the listed
    /// components follow it in order and GetComponent returns the first match; none gets Start
    /// until the next frame.
    /// </summary>
    static GameObject Make(string name, float x, float y, params Type[] components)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        foreach (var type in components) made.AddComponent(type);
        return made;
    }

    /// <summary>
    /// One line of input: "[N] [KEY ...]" runs N frames with those keys held; "Name.member [value]"
    /// calls, sets or prints a member of the object Name or of one of its components. Returns false
    /// once a scene was loaded or quitting was asked.
    /// </summary>
    public static bool Step(string line)
    {
        // IndexOf finds the first dot, so the decimal point in "Volume.value 0.25" stays in the
        // value; a line starting with a dot goes to the frame branch.
        int dot = line.IndexOf('.');
        if (dot > 0)
        {
            var words = line.Substring(dot + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Inspect(line.Substring(0, dot), words[0], words.Skip(1).ToArray());
        }
        else
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // "10 LeftArrow" runs 10 frames, while "UpArrow" or an empty line runs 1; the empty
            // line holds no keys, so it releases them.
            int frames = words.Length > 0 && int.TryParse(words[0], out int n) ? n : 1;
            // Words starting with a digit, such as the count, are skipped; every other word must
            // name a KeyCode exactly, or Enum.Parse throws.
            var keys = words.Where(w => !char.IsDigit(w[0])).Select(Enum.Parse<KeyCode>).ToList();
            // Checking Ended each frame cuts a count short once a scene loads or quitting is
            // asked.
            for (int i = 0; i < frames && !Ended; i++) Engine.Frame(keys);
        }
        return !Ended;
    }

    static bool Ended => SceneManager.loadedScene != null || Application.quitRequested;

    static void Inspect(string name, string member, string[] values)
    {
        // First throws when no object has the name; unlike GameObject.Find, it also matches
        // inactive objects.
        var target = Engine.objects.First(o => o.name == name);
        // The object is searched before its components, and the components in the order they were
        // added, so the first owner with a usable member wins.
        foreach (object owner in new object[] { target }.Concat(target.GetComponents<Component>()))
            foreach (var found in owner.GetType().GetMember(member))
                switch (found)
                {
                    // GetMember returns only public members, and a method is taken only when its
                    // parameter count equals the number of values.
                    case MethodInfo method when !method.IsGenericMethod && method.GetParameters().Length == values.Length:
                        var result = method.Invoke(owner, values.Select((v, i) => Parse(v, method.GetParameters()[i].ParameterType)).ToArray());
                        if (method.ReturnType != typeof(void)) Print(name, member, result);
                        return;
                    // With no value the field is read and printed; with values the first one sets
                    // it and the rest are ignored.
                    case FieldInfo field when values.Length == 0: Print(name, member, field.GetValue(owner)); return;
                    case FieldInfo field: field.SetValue(owner, Parse(values[0], field.FieldType)); return;
                    case PropertyInfo property when values.Length == 0: Print(name, member, property.GetValue(owner)); return;
                    case PropertyInfo property: property.SetValue(owner, Parse(values[0], property.PropertyType)); return;
                }
        Console.WriteLine(name + " has no " + member);
    }

    /// <summary>
    /// The invariant culture makes "0.25" parse with a dot on any locale; a GameObject argument is
    /// looked up by name among all objects.
    /// </summary>
    static object Parse(string value, Type type) => type == typeof(GameObject)
        ? Engine.objects.First(o => o.name == value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// Arrays print as their items joined by spaces, so a double array prints as "1 1 1 0.5".
    /// </summary>
    static void Print(string name, string member, object value) =>
        Console.WriteLine(name + "." + member + " = " + (value is Array items ? string.Join(" ", items.Cast<object>()) : value));
}
