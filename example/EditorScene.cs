// The editor scene, doing Unity's part and no more: it builds the scene's objects in code (the
// scene file is not written), runs their Awake, Start and Update, turns typed commands into the
// scene's button presses, mouse clicks and field input, and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a level-editor scene entirely in code and drives it from text commands, printing the
/// board after each one. The constructor empties the shared scene list, sets the screen and camera,
/// makes a piece prefab and palette sprites for each piece, adds the game components to new
/// objects, gives every RectTransform field of UIArrange a named rect, and then sends Start to
/// every object. Run turns one command into a field write, a method call or a simulated click, and
/// Press catches and prints any exception it throws. Draw then reads the MatchManager's tile array,
/// drops tiles whose objects have left the scene, and prints the rest in rows.
/// </summary>
public class EditorScene
{
    public readonly GridCreator gridCreator;
    public readonly MatchManager matchManager;
    public readonly RaycastManager raycastManager;
    public readonly itemLoader itemLoader;
    public readonly ReadJson readJson;
    /// <summary>
    /// Keys are the piece name, a space and the turn in degrees, such as "Codo 270" for Codo's
    /// fourth turn. The piece command looks its whole argument up here, so an unknown key throws,
    /// and Press prints the exception.
    /// </summary>
    private readonly Dictionary<string, Sprite> palette = new Dictionary<string, Sprite>();
    /// <summary>
    /// Each entry is a control's name and its rect, and the layout command prints them.
    /// </summary>
    private readonly List<(string name, RectTransform rect)> controls = new List<(string name, RectTransform rect)>();

    // server: the level server's address, where ReadJson's two URLs point
    public EditorScene(string server)
    {
        // Clearing first removes objects that an earlier EditorScene left in the shared scene
        // list, so Send and Draw see only this scene's objects.
        GameObject.scene.Clear();
        Screen.width = 800;
        Screen.height = 600;
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        Camera.main.orthographicSize = 5;

        // The pieces in keyPiecePrefabs' order, their palette sprites' turns and their open sides
        string[] pieces = { "Codo", "Bateria", "Cruz", "Foco", "Linea", "Tee", "Vacio" };
        // This is how many palette sprites each piece gets: Linea gets "Linea 0" and "Linea 90",
        // while Cruz and Vacio get only their 0 sprite.
        int[] turns = { 4, 4, 1, 4, 2, 4, 1 };
        // These counts become each prefab's TotalNodes.
        int[] sides = { 2, 1, 4, 1, 2, 3, 0 };
        gridCreator = Add<GridCreator>();
        gridCreator.GridScaler = new Text();
        for (int i = 0; i < pieces.Length; i++)
        {
            for (int turn = 0; turn < turns[i]; turn++)
            {
                palette[pieces[i] + " " + turn * 90] = new Sprite(pieces[i] + " " + turn * 90);
            }
            GameObject prefab = new GameObject(pieces[i]);
            GameObject.scene.Remove(prefab); // a prefab is an asset, not an object of the scene
            prefab.AddComponent<SpriteRenderer>().sprite = palette[pieces[i] + " 0"];
            prefab.AddComponent<BoxCollider2D>();
            CollisionDetector detector = prefab.AddComponent<CollisionDetector>();
            detector.TotalNodes = sides[i];
            // The chained assignment makes the battery both a battery and powered from the start,
            // and leaves every other piece false in both fields.
            detector.IamBattery = detector.EnergyState = pieces[i] == "Bateria";
            detector.tag = pieces[i] == "Foco" ? "foco" : "Untagged";
            if (pieces[i] == "Cruz")
            {
                detector.sidevalues = new[] { true, true, true, true };
            }
            // The slot index follows the pieces order, so slot 0 holds Codo and slot 6 holds
            // Vacio.
            gridCreator.keyPiecePrefabs[i] = prefab;
        }

        matchManager = Add<MatchManager>();
        // An empty array, rather than null, lets Draw print "no board" before any board exists.
        matchManager.myScripts = new CollisionDetector[0];
        matchManager.LevelNumber = new Text();
        matchManager.Node = new Text();
        matchManager.FileGO = new GameObject("File");
        matchManager.FileText = new Text();
        // Index 0 is the unlit palette sprite and index 1 is the lit one.
        matchManager.foco = new[] { palette["Foco 0"], new Sprite("Foco encendido") };
        raycastManager = Add<RaycastManager>();
        itemLoader = Add<itemLoader>();
        itemLoader.RowsAmount = new Text();
        itemLoader.ColumnsAmount = new Text();
        readJson = Add<ReadJson>();
        readJson.InsertLevelURL = server + "/insertLevel.php";
        readJson.LoadLevelURL = server + "/itemsData.php";
        UIArrange uiArrange = Add<UIArrange>();
        // DeclaredOnly skips inherited fields. An existing array field is filled in place at its
        // own length, and any other field gets a one-slot array.
        foreach (FieldInfo field in typeof(UIArrange).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance))
        {
            RectTransform[] rects = field.GetValue(uiArrange) as RectTransform[] ?? new RectTransform[1];
            for (int i = 0; i < rects.Length; i++)
            {
                rects[i] = new RectTransform();
                // Elements of an array field get the field name and their index, such as "name 2";
                // single fields get the bare name.
                controls.Add((rects.Length > 1 ? field.Name + " " + i : field.Name, rects[i]));
            }
            if (field.FieldType == typeof(RectTransform))
            {
                field.SetValue(uiArrange, rects[0]);
            }
        }

        Send("Start");
    }

    private static T Add<T>() where T : Component, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // Calls the method on every object of the scene
    private static void Send(string methodName)
    {
        // ToArray takes a snapshot, so objects that a script adds or removes during the pass don't
        // disturb the loop, and objects added during the pass miss this message.
        foreach (GameObject go in GameObject.scene.ToArray())
        {
            Press(() => go.SendMessage(methodName));
        }
    }

    // A script's exception is printed, as Unity's console would, and the scene goes on
    private static void Press(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Taking the innermost exception means a wrapped failure prints as its underlying
            // cause.
            e = e.GetBaseException();
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    // One command, a press of a control of the scene, and then what the screen shows
    public string Run(string command)
    {
        // RemoveEmptyEntries drops the empty words that repeated spaces would make, and the join
        // rebuilds the argument with single spaces, so "piece  Codo   90" gives "Codo 90". An
        // empty command has no first word and falls to the default case.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = string.Join(" ", words.Skip(1));
        StringBuilder screen = new StringBuilder();
        Press(() =>
        {
            switch (words.FirstOrDefault())
            {
                case "rows": itemLoader.RowsAmount.text = argument; break;
                case "columns": itemLoader.ColumnsAmount.text = argument; break;
                case "scale": gridCreator.GridScaler.text = argument; break;
                case "level": matchManager.LevelNumber.text = argument; break;
                case "create": itemLoader.BTNCREATE(); break;
                case "click":
                    // The click is given in screen pixels as "click x y"; a missing word or a
                    // non-number throws, and Press prints it.
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    // The button counts as down only for this one Update pass. Send catches each
                    // object's exception, so the reset to -1 that follows always runs.
                    Input.buttonDown = 0;
                    Send("Update");
                    Input.buttonDown = -1;
                    break;
                case "piece": raycastManager.ChangeImage(palette[argument]); break;
                case "save": matchManager.SaveIt(); break;
                // The load uses the level number text that the level command set.
                case "load": itemLoader.CallLoad(matchManager.LevelNumber); break;
                case "local": itemLoader.LevelLoad(int.Parse(argument)); break;
                case "check": matchManager.CheckMatches(); break;
                case "hide": matchManager.HideIt(); break;
                case "show": matchManager.Show(); break;
                case "item": screen.AppendLine(readJson.GetItem(words[1], words[2]) ?? "nothing found"); break;
                case "layout":
                    foreach ((string name, RectTransform rect) in controls)
                    {
                        screen.AppendLine($"{name} at {rect.position.x:0},{rect.position.y:0} size {rect.sizeDelta.x:0}x{rect.sizeDelta.y:0}");
                    }
                    break;
                default: screen.AppendLine("unknown command: " + command); break;
            }
        });
        // The board is drawn even after a failed command, because Press has already caught the
        // exception.
        return screen.Append(Draw()).ToString();
    }

    // The board a row a line (each tile's sprite, turn and screen pixel, * on the selected one), the Node text and the file panel
    public string Draw()
    {
        StringBuilder screen = new StringBuilder();
        // Tiles whose objects are no longer in the scene are left out.
        CollisionDetector[] tiles = matchManager.myScripts.Where(tile => GameObject.scene.Contains(tile.gameObject)).ToArray();
        if (tiles.Length == 0)
        {
            screen.AppendLine("no board");
        }
        // Each line holds _columnsToCheck tiles, so six tiles at three columns make two lines. The
        // Math.Max keeps a zero column count from reaching Chunk, which rejects a size below 1.
        foreach (CollisionDetector[] row in tiles.Chunk(Math.Max(1, matchManager._columnsToCheck)))
        {
            screen.AppendLine(string.Join(" | ", row.Select(tile =>
            {
                SpriteRenderer renderer = tile.GetComponent<SpriteRenderer>();
                Vector3 centre = Camera.main.WorldToScreenPoint(tile.transform.position);
                // A tile whose colour alpha is below 255 gets the selection mark "*".
                return $"{(renderer.color.a < 255 ? "*" : "")}{renderer.sprite.name} turn {tile.transform.rotation.eulerAngles.z} at {centre.x:0},{centre.y:0}";
            })));
        }
        screen.AppendLine("Node: " + matchManager.Node.text);
        screen.AppendLine(matchManager.FileGO.activeSelf ? "file panel shown: " + matchManager.FileText.text : "file panel hidden");
        return screen.ToString();
    }

    public static void Main(string[] args)
    {
        EditorScene scene = new EditorScene(args[0]);
        Console.Write(scene.Draw());
        string command;
        // Commands are read until standard input ends, and each one's output is printed in turn.
        while ((command = Console.ReadLine()) != null)
        {
            Console.Write(scene.Run(command));
        }
    }
}
