/*
 * Drives the start scene's world map. StartMenu registers the start scene and level scenes and
 * starts the game; Point aims the cursor at a tile by placing the main camera above it and
 * centring the mouse. The tests read tile tints from the renderer's _Color and check which scene a
 * click loads, how the map waits for free space and is drawn again, and how the cursor trail
 * fades.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The world map of the start scene.
public class WorldMapTests : GameTest
{
    static Color Tint(TriangleVisualiser tile) => tile.GetComponent<Renderer>().material.GetColor("_Color");

    // The cursor over a tile: the camera looks straight down on it.
    static void Point(TriangleVisualiser tile)
    {
        Camera.main.transform.position = tile.transform.position + new Vector3(0, 10, 0);
        Host.Mouse(new Vector3(Screen.width / 2, Screen.height / 2, 0));
    }

    // The start scene, with levels 2 to 4 in world 1.
    static void StartMenu()
    {
        StartScene.Register();
        // Empty scenes Level 2 to Level 5 exist so that a clicked tile has a scene to load.
        for (int i = 2; i < 6; i++) Host.Scene("Level " + i, () => { });
        Host.Start(0);
        GameControl.control.world1Levels = new System.Collections.Generic.List<int> { 2, 3, 4 };
    }

    [Fact]
    public void MapShowsLevelStatesAndAClickedTileLoadsItsLevel()
    {
        StartMenu();
        GameControl.control.levelsStats["2"].passed = true;
        Host.Step();
        Host.Click("Levels");
        Host.Click("World1");
        // 400 steps let the map finish placing its three tiles.
        Host.Step(400);

        var tiles = Object.FindObjectsOfType<TriangleVisualiser>();
        Assert.Equal(3, tiles.Length);
        // The passed level and the current level keep their ids, while the locked one has
        // sceneToLoad -1.
        TriangleVisualiser passed = tiles.Single(t => t.sceneToLoad == 2), current = tiles.Single(t => t.sceneToLoad == 3),
            locked = tiles.Single(t => t.sceneToLoad == -1);
        // Tints by state: passed is cyan, current is white, locked is grey.
        Assert.Equal(Color.cyan, Tint(passed));
        Assert.Equal(Color.white, Tint(current));
        Assert.Equal(Color.grey, Tint(locked));
        new GameObject("Cursor").AddComponent<CursorManager>();

        Point(passed);
        Host.Step();
        // Hovering over a passed tile turns it white, and moving the cursor away restores cyan.
        Assert.Equal(Color.white, Tint(passed));
        Host.Mouse(Vector3.zero);
        // The camera is also moved far off so the screen centre no longer meets the tile.
        Camera.main.transform.position = new Vector3(100, 10, 100);
        Host.Step();
        Assert.Equal(Color.cyan, Tint(passed));

        Point(locked);
        Host.MouseButton(0);
        Host.Step();
        // Clicking the locked tile stays on StartScene, while clicking the current tile loads
        // Level 3.
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);

        Point(current);
        Host.MouseButton(0);
        Host.Step();
        Assert.Equal("Level 3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AMapWaitsForAFreeSpotAndIsDrawnAgainWhenReopened()
    {
        StartMenu();
        Host.Step();
        Host.Click("Levels");
        int Tiles() => Object.FindObjectsOfType<TriangleVisualiser>().Length;

        // Every spot is hidden behind layer 13: the map waits with its first tile.
        var wall = new GameObject("Wall") { layer = 13 };
        // The wall covers a 100 by 100 area at height 5.
        wall.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        wall.transform.position = new Vector3(0, 5, 0);
        Host.Click("World1");
        Host.Step(20);
        Assert.Equal(1, Tiles());
        // Destroying the wall frees the spots, and ten steps later a second tile has appeared.
        Object.Destroy(wall);
        Host.Step(10);
        Assert.Equal(2, Tiles());

        // Reopened while a tile still turns, the map is drawn again in full.
        Host.Click("BackToLevels");
        Host.Click("World1");
        Host.Step(400);
        Assert.Equal(3, Tiles());
    }

    [Fact]
    public void CursorTrailFadesAndGoes()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var trail = new GameObject("Trail");
        // The prefab starts white, with alpha 1, and each trail piece fades from that value.
        trail.AddComponent<MeshRenderer>().material.color = Color.white;
        trail.AddComponent<CursorTrailDisappear>();
        var changer = new GameObject("Cursor").AddComponent<CursorChanger>();
        changer.traine = Host.Prefab(trail);
        changer.cursorTexture = new Texture2D();
        Host.Step();
        // After one step the cursor texture is set and one trail piece exists, placed 10 units
        // from the camera.
        Assert.Same(changer.cursorTexture, Cursor.current);
        var first = Object.FindObjectsOfType<CursorTrailDisappear>().Single();
        Assert.Equal(10f, Vector3.Distance(first.transform.position, camera.transform.position), 3);
        Host.Step(10);
        // Each trail fades from the prefab's alpha, not from the one before it.
        Assert.Equal(Mathf.Pow(0.95f, 10), first.GetComponent<Renderer>().material.color.a, 3);
        var second = Object.FindObjectsOfType<CursorTrailDisappear>().First(t => t != first);
        // The second piece was made one step later, so it has faded one step less: 0.95 to the
        // ninth power instead of the tenth.
        Assert.Equal(Mathf.Pow(0.95f, 9), second.GetComponent<Renderer>().material.color.a, 3);
        // The first piece has also shrunk below 0.7 on x.
        Assert.True(first.transform.localScale.x < 0.7f);
        Host.Step(50);
        // After 50 more steps the first piece is destroyed; a destroyed Unity object compares as
        // false.
        Assert.False(first);
    }
}
