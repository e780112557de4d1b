/*
 * Tests the intro video and the scripted cutscene by building small scenes in code and advancing
 * them with Host.Step. Register sets up the scenes so that build index 0 is StartScene, 1 is Video
 * and 2 is the first tutorial level, and the assertions on buildIndex and scene name depend on
 * that order. The video tests start at index 1 and follow the fade, playback, stop and load of
 * index 2, either after the clip ends or straight away on Cancel. The cutscene test wires a
 * PlayerCinematique by hand and checks each phase after a fixed number of steps, and the last test
 * checks the cone-light explosion pieces on their own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// The intro video and the scripted cutscene.
public class CinematicTests : GameTest
{
    /// <summary>
    /// GameControl lists 2 as its only tutorial level, which is the build index both video tests
    /// expect to reach, and the fade image starts opaque black so a later check can see its alpha
    /// fall below 0.8.
    /// </summary>
    static Cinematique VideoScene()
    {
        new GameObject("GameControl").AddComponent<GameControl>().tutoLevels = new List<int> { 2 };
        new GameObject("Main Camera").AddComponent<Camera>();
        var video = new GameObject("Cinematique").AddComponent<Cinematique>();
        video.cinematique = new VideoClip { length = 50 };
        video.cinematiqueSound = video.gameObject.AddComponent<AudioSource>();
        video.cinematiqueSound.clip = new AudioClip();
        video.fadeInImage = new GameObject("Fade").AddComponent<Image>();
        video.fadeInImage.color = Color.black;
        return video;
    }

    /// <summary>
    /// The order of these calls is what gives each scene its build index, so Host.Start(1) opens
    /// Video and buildIndex 2 is the tutorial scene.
    /// </summary>
    static void Register()
    {
        Host.Scene("StartScene", () => { });
        Host.Scene("Video", () => VideoScene());
        Host.Scene("0-01-tuto déplacement", () => { });
    }

    [Fact]
    public void VideoFadesInPlaysAndLoadsTheFirstTutorialLevel()
    {
        Register();
        Host.Start(1);
        var fade = Object.FindObjectOfType<Cinematique>().fadeInImage;
        // After 40 steps the player is still stopped, and 100 steps later it is playing while the
        // fade alpha is under 0.8, so playback starts part way through the fade-in.
        Host.Step(40);
        var player = Object.FindObjectOfType<VideoPlayer>();
        Assert.False(player.isPlaying);
        Host.Step(100);
        Assert.True(player.isPlaying);
        Assert.True(fade.color.a < 0.8f);
        // The clip is given a length of 50, but playback is expected to have stopped with
        // player.time near 41.5. The scene then stays on Video for at least 300 more steps before
        // index 2 loads.
        Host.Step(2000);
        Assert.False(player.isPlaying);
        Assert.Equal(41.5, player.time, 1);
        Assert.Equal("Video", SceneManager.GetActiveScene().name);
        Host.Step(300);
        Assert.Equal("Video", SceneManager.GetActiveScene().name);
        Host.Step(500);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SkippingTheVideoLoadsTheFirstTutorialLevel()
    {
        Register();
        Host.Start(1);
        Host.Step(5);
        // Cancel pressed five steps in leads to index 2 within one step, without waiting for the
        // clip to finish.
        Host.Axis("Cancel", 1);
        Host.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CutsceneWalksShakesExplodesTheConesAndLoadsTheTutorial()
    {
        Register();
        // The cutscene runs on top of StartScene, and every PlayerCinematique reference below is
        // assigned by hand, including the three cones that share the player's goal as their
        // target.
        Host.Start(0);
        var player = new GameObject("PlayerGroup");
        player.AddComponent<NavMeshAgent>();
        var cutscene = player.AddComponent<PlayerCinematique>();
        cutscene.positionToGo = new GameObject("Goal");
        cutscene.positionToGo.transform.position = new Vector3(4, 0, 0);
        cutscene.changer = new GameObject("Decor").AddComponent<ColorChangerAll>();
        cutscene.changer.myLight = new GameObject("Light");
        var decor = Scenes.Child("Rock", cutscene.changer.gameObject).AddComponent<MeshRenderer>();
        decor.material.color = Color.white;
        cutscene.cam = new GameObject("Camera");
        cutscene.cam.AddComponent<CameraScript>();
        var shaker = cutscene.cam.AddComponent<CameraShaker>();
        shaker.amount = 1;
        cutscene.cam.AddComponent<CameraShaker2>();
        var piece = new GameObject("Piece");
        var cones = new List<CinematiqueExplosionVrai>();
        foreach (var name in new[] { "Cone1", "Cone2", "Cone3" })
        {
            var cone = new GameObject(name).AddComponent<CinematiqueExplosionVrai>();
            cone.explosionCube = Host.Prefab(piece);
            cone.goToPosition = cutscene.positionToGo;
            cones.Add(cone);
        }
        cutscene.cone1 = cones[0].gameObject;
        cutscene.cone2 = cones[1].gameObject;
        cutscene.cone3 = cones[2].gameObject;
        (cutscene.timeMoveToPos1, cutscene.timeToShake, cutscene.timeToStop, cutscene.timeToChangeScene) = (0.5f, 3, 4, 6);

        // Phase times are 0.5, 3, 4 and 6, and the cumulative step counts 110, 160, 255 and 315
        // each check the state after one more phase. By 110 steps the player is within 1 unit of
        // the goal at x 4, the first shaker is on, CameraScript is disabled and the light is still
        // on.
        Host.Step(110);
        Assert.True(Vector3.Distance(player.transform.position, new Vector3(4, 0, 0)) < 1);
        Assert.True(shaker.shake);
        Assert.False(cutscene.cam.GetComponent<CameraScript>().enabled);
        Assert.True(cutscene.changer.myLight.activeSelf);
        // Fifty steps later the light is off, the decor material has dropped below full alpha, and
        // the first cone is exploding and has spawned clones of the Piece prefab.
        Host.Step(50);
        Assert.False(cutscene.changer.myLight.activeSelf);
        Assert.True(decor.material.color.a < 1);
        Assert.True(cones[0].explode);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Piece(Clone)");
        // After 95 more steps the first cone has stopped exploding and the second shaker has taken
        // over. Sixty steps after that the tutorial scene has loaded.
        Host.Step(95);
        Assert.False(cones[0].explode);
        Assert.True(cutscene.cam.GetComponent<CameraShaker2>().shake);
        Host.Step(60);
        Assert.Equal("0-01-tuto déplacement", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ConeLightExplosionsFlyOutThenFreeze()
    {
        // The plain variant moves its cube from x 1 to 1.2 within 10 steps. The ConeLum3 variant
        // keeps its cube at y 2 until PlayerIsInteracting is called, then lifts it to about y 3.
        // After timeStop 0.5 both rigidbodies have zero velocity.
        var cone = new GameObject("Cone");
        var cube = Scenes.Child("Cube", cone, new Vector3(1, 0, 0)).AddComponent<Rigidbody>();
        cone.AddComponent<CinematiqueExplosionConeLum>().timeStop = 0.5f;
        var cone3 = new GameObject("Cone3");
        var cube3 = Scenes.Child("Cube", cone3, new Vector3(0, 2, 0)).AddComponent<Rigidbody>();
        var interaction = cone3.AddComponent<CinematiqueExplosionConeLum3>();
        interaction.timeStop = 0.5f;
        Host.Step(10);
        Assert.Equal(1.2f, cube.transform.position.x, 2);
        Assert.Equal(2f, cube3.transform.position.y, 2);
        interaction.PlayerIsInteracting();
        Host.Step(100);
        Assert.Equal(Vector3.zero, cube.velocity);
        Assert.Equal(Vector3.zero, cube3.velocity);
        Assert.InRange(cube3.transform.position.y, 2.9f, 3.1f);
    }
}
