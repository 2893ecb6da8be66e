// The host's part of the Unity player, which does not run here: lays out the game's scene in code,
// as the Unity scene would hold it, runs the stand-in engine's frames, takes typed commands and
// prints what the camera sees. Art is left blank: objects have no meshes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// The picture's size in characters, also given to the camera as its pixel size, so one screen
    /// pixel is one character; with orthographicSize 20 a character spans 2 × 20 / 30 ≈ 1.33 world
    /// units.
    /// </summary>
    public const int Width = 60, Height = 30;

    public Slither Player;
    public Slither_Oter Oter;
    public Level_Ctrl Level;
    public INITIALIZER Init;
    public UI_Level_CTRL Ui;
    public Camera_Ctrl Rig;
    public Camera Cam;
    public GameObject Arrow;

    // Loads the scene and runs its first frame.
    public Scene()
    {
        Engine.New_Scene();
        var level = new GameObject("Level_ctrl") { tag = "Level_ctrl" };
        var touch = level.AddComponent<Touch_ctrl>();
        Init = level.AddComponent<INITIALIZER>();
        Ui = level.AddComponent<UI_Level_CTRL>();
        Level = level.AddComponent<Level_Ctrl>();

        var player = new GameObject("Player") { tag = "Player" };
        Player = player.AddComponent<Slither>();
        Player.Holder_parts = new GameObject("Player_Parts").transform;
        // A prefab is taken out of Engine.objects, so it gets no frames and no collisions and
        // serves only as the original for Object.Instantiate.
        Player.fab_Body = Engine.New_Prefab("Body");
        // Physics.Step reports a trigger overlap only when one of the pair has a Rigidbody, and
        // the items get none, so this body is what lets the player's collider meet coins and
        // diamonds.
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();

        Init._coins_holder = new GameObject("Coins").transform;
        Init._diamonds_holder = new GameObject("Diamonds").transform;
        Init._Objects = new[] { Item("COIN", true), Item("DIAMOND", false) };

        Oter = Place("Slither_Oter", new Vector3(8, 0, 8)).AddComponent<Slither_Oter>();
        Oter.Holder_parts = new GameObject("Oter_Parts").transform;
        Oter.fab_Body = Engine.New_Prefab("Body");

        Rig = new GameObject("Camera").AddComponent<Camera_Ctrl>();
        Rig.Shaike = new GameObject("Shaike").transform;
        Rig.Shaike.parent = Rig.transform;
        var view = Place("Main_Camera", new Vector3(0, 30, 0));
        // Pitch 90 turns the camera's forward from +Z to straight down and its up to +Z, so screen
        // right is world +X and the top row of the picture is the +Z side.
        view.transform.rotation = Quaternion.Euler(90, 0, 0);
        view.transform.parent = Rig.Shaike;
        Cam = view.AddComponent<Camera>();
        Cam.orthographicSize = 20;
        Cam.pixelWidth = Width;
        Cam.pixelHeight = Height;

        Arrow = Place("Arrow", new Vector3(0, 1, 5));
        Arrow.AddComponent<Arrow_Dir_Ctrl>();
        touch.Arrow = Arrow;
        touch.Head_ctrl = Player;
        touch._cam = Cam;

        var ground = Place("Ground", new Vector3(0, -0.5f, 0));
        // Layer 8 is the only layer admitted by Picture's mask 1 << 8, so only this ground paints
        // dots; the other colliders stay on layer 0.
        ground.layer = 8;
        // A 60 by 60 box centred half a unit down, so its top face is y = 0 and it spans x and z
        // from -30 to 30.
        ground.AddComponent<Collider>().size = new Vector3(60, 1, 60);

        Ui.Counter_txt = new GameObject("Counter_txt").AddComponent<Text>();
        Ui.Lives_txt = new GameObject("Lives_txt").AddComponent<Text>();
        Ui.Diamonds_txt = new GameObject("Diamonds_txt").AddComponent<Text>();
        Ui.Btn_Start = new GameObject("Btn_Start").AddComponent<Button>();
        // The first frame sends Awake and Start to every script, so the scene is set up before a
        // caller reads it.
        Frames(1);
    }

    static GameObject Place(string name, Vector3 position)
    {
        var obj = new GameObject(name);
        obj.transform.position = position;
        return obj;
    }

    static GameObject Item(string name, bool coin)
    {
        var item = Engine.New_Prefab(name);
        var ctrl = item.AddComponent<Item_ctrl>();
        // Exactly one of the two flags is set, and the trigger collider lets Physics.Step report
        // the player's overlap with each copy.
        ctrl.Is_Coin = coin;
        ctrl.Is_Diamond = !coin;
        item.AddComponent<Rot>();
        item.AddComponent<Collider>().isTrigger = true;
        return item;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Run_Frame();
    }

    // The Start button's OnClick, which reaches the level only while the button is shown.
    public bool Click()
    {
        if (!Ui.Btn_Start.gameObject.activeInHierarchy)
            return false;
        Level.Start_Level_On_Btn();
        return true;
    }

    // The screen point at the middle of a character of the picture, counted from the top left.
    public static Vector3 Pixel(int column, int row) => new Vector3(column + 0.5f, Height - row - 0.5f, 0);

    /// <summary>
    /// The pointer stays down for every frame; GetMouseButtonDown is true only on the first, and
    /// only if the pointer was up the frame before, since Input.End_Frame records the state at each
    /// frame's end.
    /// </summary>
    public void Hold(int column, int row, int frames)
    {
        Input.Set_Pointer(true, Pixel(column, row));
        Frames(frames);
    }

    public void Wait(int frames)
    {
        Input.Set_Pointer(false, Input.mousePosition);
        Frames(frames);
    }

    public string Picture()
    {
        // One ray per character goes straight down from the camera; a hit on the ground gives '.',
        // so characters off the board stay blank.
        var rows = Enumerable.Range(0, Height).Select(row => Enumerable.Range(0, Width).Select(column =>
            Physics.Raycast(Cam.ScreenPointToRay(Pixel(column, row)), out _, 100, 1 << 8) ? '.' : ' ').ToArray()).ToArray();
        void Draw(Transform t, char mark)
        {
            var p = Cam.WorldToScreenPoint(t.position);
            // The inverse of Pixel: Pixel(40, 15) gives screen y 14.5, Floor gives 14, and 30 - 1
            // - 14 gives row 15 again.
            int column = (int)Math.Floor(p.x), row = Height - 1 - (int)Math.Floor(p.y);
            if (column >= 0 && column < Width && row >= 0 && row < Height)
                rows[row][column] = mark;
        }
        void Draw_All(Transform holder, char mark)
        {
            for (int i = 0; i < holder.childCount; i++)
                Draw(holder.GetChild(i), mark);
        }
        // Later marks overwrite earlier ones on a shared character, so each head covers its parts
        // and the arrow covers all.
        Draw_All(Init._coins_holder, '$');
        Draw_All(Init._diamonds_holder, '*');
        Draw_All(Oter.Holder_parts, 's');
        Draw(Oter.transform, 'S');
        Draw_All(Player.Holder_parts, 'o');
        Draw(Player.transform, '@');
        if (Arrow.activeInHierarchy)
            Draw(Arrow.transform, '^');
        return string.Join("\n", rows.Select(r => new string(r))) + $"\nCoins {Ui.Counter_txt.text}   Lives {Ui.Lives_txt.text}   Diamonds {Ui.Diamonds_txt.text}   Start button: "
            + (Ui.Btn_Start.gameObject.activeInHierarchy ? "shown" : "hidden");
    }

    static void Main()
    {
        var scene = new Scene();
        Console.WriteLine(scene.Picture());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The number of arguments when all are integers, else -1, so a wrong count or a
            // non-number falls through to the usage line.
            int count = words.Skip(1).All(w => int.TryParse(w, out _)) ? words.Length - 1 : -1;
            if (words.Length == 0)
                continue;
            if (words[0] == "start" && count == 0)
            {
                Console.WriteLine(scene.Click() ? "Start clicked." : "The Start button is hidden.");
                scene.Frames(1);
            }
            else if (words[0] == "hold" && count == 3)
                scene.Hold(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
            else if (words[0] == "wait" && count == 1)
                scene.Wait(int.Parse(words[1]));
            else
            {
                Console.WriteLine("Commands: start | hold COLUMN ROW FRAMES | wait FRAMES");
                // Skips the picture, which has not changed.
                continue;
            }
            Console.WriteLine(scene.Picture());
        }
    }
}
