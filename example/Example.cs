// The host's part, in place of the Unity player: builds the game's scenes in code, runs the
// commands read from standard input frame by frame, and prints what a player would see.
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Example
{
    public static void Main ()
    {
        Run(System.Console.In, System.Console.Out);
    }

    public static void Run (TextReader input, TextWriter output)
    {
        Host.print = output.WriteLine;
        Host.layers[8] = "Box";
        Host.layers[9] = "BoxPositionValidator1";
        Host.scenes["MainMenu"] = MainMenuScene;
        Host.scenes["placeBoxes"] = Host.scenes["Scene_FCLighting"] = GameScene;
        Host.Load("MainMenu");
        Commands(input, output);
    }

    // Runs the commands on the scene that is running.
    public static void Commands (TextReader input, TextWriter output)
    {
        Host.print = output.WriteLine;
        Host.quit = false;
        string line;
        while (!Host.quit && (line = input.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "": break;
                case "wait": Frames(Number(words[1])); break;
                case "key": Host.keys.Add((KeyCode)System.Enum.Parse(typeof(KeyCode), words[1], true)); Host.Frame(); break;
                case "click": Host.mouseDown[0] = true; Host.Frame(); break;
                case "rightmouse": Host.mouseHeld[1] = true; Frames(Number(words[1])); Host.mouseHeld[1] = false; break;
                case "look": Axes("Mouse X", "Mouse Y", words); break;
                case "move": Axes("Horizontal", "Vertical", words); break;
                case "hover": Host.hover = GameObject.Find(rest); Host.Frame(); break;
                case "button": Host.button = rest; Host.Frame(); break;
                case "screen": PrintScreen(output); break;
                default: output.WriteLine("unknown command: " + line); break;
            }
        }
    }

    static float Number (string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static void Frames (float seconds)
    {
        for (int i = Mathf.CeilToInt(seconds / Time.deltaTime - 0.001f); i > 0 && !Host.quit; i--)
        {
            Host.Frame();
        }
    }

    static void Axes (string x, string y, string[] words)
    {
        Host.axes[x] = Number(words[1]);
        Host.axes[y] = Number(words[2]);
        Host.Frame();
    }

    static void PrintScreen (TextWriter output)
    {
        Host.gui.ForEach(output.WriteLine);
        output.WriteLine("cursor " + (Screen.lockCursor ? "locked" : "free"));
        foreach (GameObject obj in Host.objects)
        {
            GUITexture texture = obj.GetComponent<GUITexture>();
            if (texture != null && texture.enabled)
            {
                output.WriteLine("guitexture " + obj.name);
            }
            Renderer renderer = obj.renderer;
            if (renderer != null && renderer.enabled)
            {
                Transform parent = obj.transform.parent;
                output.Write("renderer " + (parent == null ? "" : parent.name + "/") + obj.name + " at " + obj.transform.position
                    + " scale " + obj.transform.lossyScale + " " + renderer.material.color);
                foreach (var value in renderer.material.floats)
                {
                    output.Write(" " + value.Key + " " + value.Value.ToString("F2", CultureInfo.InvariantCulture));
                }
                output.WriteLine();
            }
        }
        foreach (var mesh in Host.meshes)
        {
            output.WriteLine("mesh " + mesh.Key.name + " _Outline " + mesh.Value.vectors["_Outline"]);
        }
    }

    /*Scenes, built the way a scene file would hold them. Art is blank named placeholders.*/

    static void MainMenuScene ()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("MainMenu").AddComponent<MainMenu>().creditsTexture = Blank("CreditsTexture", 512, 384);
        GUITexture credits = new GameObject("Credits").AddComponent<GUITexture>();
        credits.enabled = false;
        MoveBox move = MenuBox<MoveBox>(-2);
        move.particles = move.GetComponent<ParticleSystem>();
        CreditBox credit = MenuBox<CreditBox>(0);
        credit.particles = credit.GetComponent<ParticleSystem>();
        credit.credits = credits;
        CloseBox close = MenuBox<CloseBox>(2);
        close.particles = close.GetComponent<ParticleSystem>();
    }

    static T MenuBox<T> (float x) where T : MonoBehaviour, new()
    {
        GameObject box = new GameObject(typeof(T).Name);
        box.transform.position = new Vector3(x, 0, 5);
        box.AddComponent<BoxCollider>();
        box.AddComponent<ParticleSystem>();
        box.AddComponent<Renderer>();
        return box.AddComponent<T>();
    }

    // See the README for this layout.
    static void GameScene ()
    {
        Game game = new GameObject("Game") { tag = "Game" }.AddComponent<Game>();
        game.xTex = Blank("X", 32, 32);
        game.pressEscape = Blank("PressEscape", 256, 64);
        game.instructions = new GameObject("Instructions").AddComponent<GUITexture>();
        game.instructions.enabled = false;

        GameObject player = new GameObject("Player") { tag = "Player" };
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.crosshair = Blank("Crosshair", 16, 16);
        controller.raycastLayers = 1 << LayerMask.NameToLayer("Box");
        player.AddComponent<MouseLook>();
        player.AddComponent<CharacterMotor>();
        GameObject camera = Child(player, "Main Camera");
        camera.tag = "MainCamera";
        camera.transform.localPosition = Vector3.up;
        camera.AddComponent<Camera>();
        camera.AddComponent<MouseLook>();
        camera.AddComponent<Animation>();

        Trunk trunk = new GameObject("Trunk") { tag = "Trunk" }.AddComponent<Trunk>();
        trunk.pointText = Prefab("PointText");
        trunk.pointText.AddComponent<PointText>();
        BoxCollider inside = trunk.gameObject.AddComponent<BoxCollider>();
        inside.isTrigger = true;
        inside.center = new Vector3(0, 1, -3);
        inside.size = new Vector3(3, 3, 3);
        new GameObject("EndGameTarget").transform.position = new Vector3(3, 2, -3);
        Effects effects = new GameObject("Effects") { tag = "Effects" }.AddComponent<Effects>();
        effects.fire = Prefab("Fire");
        effects.explosion = Prefab("Explosion");

        AddBox<BabyBox>(-8);
        AddBox<BbqBox>(-6);
        AddBox<CatBox>(-4);
        AddBox<DishesBox>(-2);
        AddBox<KnivesBox>(0);
        AddBox<LamaBox>(2);
        AddBox<MagnetBox>(4);
        AddBox<TVBox>(6);
        UraniumBox uranium = AddBox<UraniumBox>(8);
        uranium.glowColor = uranium.gameObject.AddComponent<GlowController>().glowColor = new Color(0, 1, 0);
    }

    static T AddBox<T> (float x) where T : Box, new()
    {
        string kind = typeof(T).Name;
        GameObject obj = new GameObject(kind) { tag = "Box", layer = LayerMask.NameToLayer("Box") };
        obj.transform.position = new Vector3(x, 1, 3);
        obj.AddComponent<Rigidbody>();
        obj.AddComponent<BoxCollider>();
        GameObject mesh = Child(obj, "Mesh_Box");
        mesh.tag = "Content";
        mesh.AddComponent<MeshFilter>().mesh = new Mesh { name = kind + "Mesh" };
        mesh.AddComponent<Renderer>().material.color = new Color(0.8f, 0.6f, 0.4f);
        Child(obj, "BoxTag").AddComponent<Renderer>();
        T box = obj.AddComponent<T>();
        box.logo = Blank(kind + "Logo", 64, 64);
        box.shakeSound = new AudioClip { name = kind + "Shake" };
        return box;
    }

    static GameObject Child (GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // Prefabs stay out of the running scene; only their copies run.
    static GameObject Prefab (string name)
    {
        GameObject prefab = new GameObject(name);
        Host.objects.Remove(prefab);
        return prefab;
    }

    static Texture2D Blank (string name, int width, int height)
    {
        return new Texture2D(width, height) { name = name };
    }
}
