// The start: Unity's part for the start scene. It registers the build scenes the menu loads and
// creates their objects as the scenes hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class StartScene
{
    /// <summary>
    /// Names of the panel objects Build creates under the canvas; Program.Show reports which of
    /// them GameObject.Find returns.
    /// </summary>
    public static readonly string[] Panels = { "MainMenu", "OptionsMenu", "LevelMenu", "WorldMenu", "CreditsMenu" };
    /// <summary>
    /// Names of the buttons from the latest Build, in creation order; Build empties it first, so
    /// loading the start scene again does not duplicate entries.
    /// </summary>
    public static readonly List<string> Buttons = new List<string>();

    public static void Register()
    {
        Host.Scene("StartScene", Build);
        Host.Scene("EndLevelScene", BuildEndLevel);
    }

    /// <summary>
    /// Without a parent the object stays at the root of the scene.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Each button gets an Image and a Button whose onClick calls the handler, and its name goes
    /// into Buttons so it can be listed and clicked by name.
    /// </summary>
    static void Button(string name, Transform parent, UnityAction onClick)
    {
        Buttons.Add(name);
        var go = Make(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
    }

    static void Build()
    {
        Buttons.Clear();
        var control = Make("GameControl").AddComponent<GameControl>();
        control.WHITE = Color.white;
        control.CYAN = Color.cyan;
        control.MAGENTA = Color.magenta;
        control.YELLOW = Color.yellow;
        // The worlds list the build scenes there are: here the start and end-of-level scenes.
        control.tutoLevels = control.world1Levels = control.world2Levels = control.world3Levels = new List<int> { 0, 1 };

        var camera = Make("Main Camera");
        // Camera.main looks for an enabled camera tagged MainCamera, so the tag is what makes this
        // camera the main one.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, 0);
        camera.AddComponent<Camera>();
        // This is the PostProcessingBehaviour that Program.Show finds and reports as on or off.
        camera.AddComponent<PostProcessingBehaviour>();
        camera.AddComponent<HDControl>();

        Make("Logo").AddComponent<SpriteRenderer>();
        var generator = Make("LevelGenerator").AddComponent<AnimationLevel>();
        generator.newTriangle = Triangle();
        generator.triangleVisualiser = Tile();

        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        var menu = canvas.AddComponent<GameMenu>();
        // The panels must exist before the Find calls below, which look them up by name.
        foreach (string panel in Panels) Make(panel, canvas.transform);
        Transform main = GameObject.Find("MainMenu").transform, levels = GameObject.Find("LevelMenu").transform;
        Button("NewGame", main, menu.NewGameClick);
        Button("Levels", main, menu.LevelMenuClick);
        Button("Options", main, menu.OptionsMenuClick);
        Button("Credits", main, menu.CreditMenuClick);
        Button("Quit", main, menu.QuitButton_OnClick);
        // The option buttons stay on screen: their handlers look each other up by name.
        Button("HDButton", canvas.transform, menu.HDButtonClick);
        Button("SDButton", canvas.transform, menu.SDButtonClick);
        Button("KeyBoardButton", canvas.transform, menu.KeyBoardButtonClick);
        Button("JoystickButton", canvas.transform, menu.JoystickButtonClick);
        Button("Return", canvas.transform, menu.ReturnButtonClick);
        // Four world buttons, World0 to World3, go on the level panel.
        for (int world = 0; world < 4; world++)
        {
            // The copy matters: a lambda capturing world itself would read it after the loop ends,
            // so every button would call LevelSelectMenu(4).
            int w = world;
            Button("World" + w, levels, () => menu.LevelSelectMenu(w));
        }
        Button("BackToLevels", canvas.transform, menu.ReturnToLevelMenu);
    }

    // The map tile prefab: a triangle with three mirror points.
    static GameObject Triangle()
    {
        var tri = Make("Triangle");
        tri.AddComponent<triangleLevel>();
        for (int i = 0; i < 3; i++)
        {
            // Three points one unit from the tile's centre, turned 0, 120 and 240 degrees about
            // the vertical axis.
            var point = Make("Miror" + i, tri.transform);
            point.transform.localPosition = Quaternion.Euler(0, 120 * i, 0) * new Vector3(0, 0, 1);
            point.AddComponent<MenuAnimationController>();
        }
        return Host.Prefab(tri);
    }

    // The level label prefab: a coloured tile with its number.
    static GameObject Tile()
    {
        var tile = Make("Tile");
        tile.AddComponent<MeshRenderer>();
        tile.AddComponent<BoxCollider>();
        tile.AddComponent<TriangleVisualiser>();
        Make("Number", tile.transform).AddComponent<TextMesh>();
        return Host.Prefab(tile);
    }

    public static void BuildEndLevel()
    {
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        // Three Text objects named LevelID, ScoreTime and ScoreDeaths go under the canvas; this
        // scene has no camera and no buttons.
        foreach (string name in new[] { "LevelID", "ScoreTime", "ScoreDeaths" }) Make(name, canvas.transform).AddComponent<Text>();
        Make("EndLevel").AddComponent<EndLevelSceneController>();
    }
}
