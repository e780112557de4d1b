/*
 * Builds a moving platform that runs between two boarding points, A at the origin and B ten units
 * along x, and checks three ways of sending it: a player interaction, a light beam and a timer.
 * Platform<T> assembles the controller, the points, the platform body and its walls, sets
 * traveltime to 2 and returns the platform. Scene wraps such a build into level 1 with a player
 * standing at the origin, then steps once. Positions are read back by name through the Position
 * property.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Moving platforms.
public class PlatformTests : GameTest
{
    static readonly Vector3 A = Vector3.zero, B = new Vector3(10, 0, 0);

    static GameObject Platform<T>() where T : MovingPlatform
    {
        var controller = new GameObject("Controller").AddComponent<MovingPlatformController>();
        var points = Scenes.Child("Points", controller.gameObject).AddComponent<MovingPlatformBoardingPosition>();
        // Each boarding point gets a NavMeshObstacle. The tests expect an obstacle to be on only
        // at the destination while the platform travels.
        foreach (var (name, at) in new[] { ("A", A), ("B", B) })
        {
            var point = Scenes.Child(name, points.gameObject, at);
            point.AddComponent<NavMeshObstacle>();
            point.AddComponent<BoardingPlatformController>();
        }
        var platform = Scenes.Child("Platform", controller.gameObject, A);
        platform.AddComponent<BoxCollider>().size = new Vector3(3, 0.2f, 3);
        platform.AddComponent<Animator>();
        platform.AddComponent<AudioSource>();
        platform.AddComponent<MovingPlatformSoundManager>();
        platform.AddComponent<T>().traveltime = 2;
        var walls = Scenes.Child("Walls", platform);
        // The walls box is offset 1.5 along x, to one edge of the 3-wide deck; it is expected to
        // be enabled only while the platform moves.
        walls.AddComponent<BoxCollider>().center = new Vector3(1.5f, 0.5f, 0);
        walls.AddComponent<MovingPlatformColliders>();
        return platform;
    }

    static void Scene(System.Action build)
    {
        Scenes.Levels(2, i =>
        {
            if (i == 0) return;
            Scenes.Player(new Vector3(0, 0.5f, 0));
            build();
        });
        Host.Start(1);
        Host.Step();
    }

    static Vector3 Position => GameObject.Find("Platform").transform.position;

    [Fact]
    public void InteractionSendsThePlatformEasingToItsNextPointWithTheRiderAgentOff()
    {
        Scene(() =>
        {
            Platform<MovingPlatform>().AddComponent<MovingPlatformBasicInteraction>();
            var reach = Scenes.Child("Interaction", GameObject.Find("PlayerGroup"));
            reach.AddComponent<SphereCollider>().isTrigger = true;
            reach.AddComponent<PlayerBasicInteraction>();
            var ambiance = new GameObject("Ambiance");
            ambiance.AddComponent<AudioSource>();
            ambiance.AddComponent<AudioSource>().volume = 0;
            ambiance.AddComponent<AmbianceSoundManager>();
        });
        var agent = Object.FindObjectOfType<PlayerController>().GetComponent<NavMeshAgent>();
        var walls = GameObject.Find("Walls").GetComponent<BoxCollider>();
        var ambiance = GameObject.Find("Ambiance").GetComponents<AudioSource>();
        // At rest, both the walls and the obstacle of the point where the platform is parked are
        // off.
        Assert.False(walls.enabled);
        Assert.False(GameObject.Find("A").GetComponent<NavMeshObstacle>().enabled);

        Host.Axis("Interact", 1);
        Host.Step();
        Host.Axis("Interact", 0);
        Assert.True(GameObject.Find("Platform").GetComponent<Animator>().GetBool("moving"));
        Assert.True(walls.enabled);
        // While the platform moves, the rider's NavMeshAgent is off and the obstacle at
        // destination B is on.
        Assert.False(agent.enabled);
        Assert.True(GameObject.Find("B").GetComponent<NavMeshObstacle>().enabled);
        Host.Step(50);
        // After 50 steps the platform is at x 5 to one decimal, half of the 10-unit run, and 51
        // steps later it sits exactly on B.
        Assert.Equal(5f, Position.x, 1);
        Host.Step(51);
        Assert.Equal(B, Position);
        Assert.False(walls.enabled);
        Assert.True(agent.enabled);
        Assert.False(GameObject.Find("B").GetComponent<NavMeshObstacle>().enabled);
        Assert.Single(GameObject.Find("Platform").GetComponent<AudioSource>().played, c => c.name == "Platform_moving");
        // The two ambiance sources are expected to be mid crossfade: the first below 0.9, and the
        // second, which started at 0, above 0.1.
        Assert.True(ambiance[0].volume < 0.9f && ambiance[1].volume > 0.1f);

        // Moving again before the fades end swaps them back to the end. The player boards beside
        // the walls.
        agent.transform.position = B + new Vector3(0, 0.5f, 1.2f);
        Host.Step();
        Host.Axis("Interact", 1);
        Host.Step();
        Host.Axis("Interact", 0);
        Host.Step(200);
        Assert.Equal(new[] { 1f, 0f }, new[] { ambiance[0].volume, ambiance[1].volume });
    }

    [Fact]
    public void ABeamAtItsThresholdSendsThePlatformWhichIgnoresItUntilItParks()
    {
        Scene(() =>
        {
            // With lightTreshold 2, the beam centred at x 5 does nothing until its LightCollider
            // priority is raised to 2.
            Platform<MovingPlatform>().AddComponent<MovingPlatformLightInteraction>().lightTreshold = 2;
            Lamp.Beam(new Vector3(5, 0, 0), Color.cyan, 1, 30);
        });
        Host.Step(20);
        Assert.Equal(A, Position);

        GameObject.Find("Lamp").GetComponentInChildren<LightCollider>().priority = 2;
        Host.Step(52);
        Assert.Equal(5f, Position.x, 1);
        Host.Step(50);
        Assert.Equal(B, Position);
        // Once the platform is parked at B, the same beam still reaches it and sends it back, so
        // 52 steps later it is at the midpoint again.
        Host.Step(52);
        Assert.Equal(5f, Position.x, 1);
    }

    [Fact]
    public void ATimedPlatformParksThenGoesOn()
    {
        // With waitingtime 1, the platform waits at each point between runs: still at A after 45
        // steps, at B by step 155, and back at A by step 305.
        Scene(() => Platform<MovingPlatformTimeInteraction>().GetComponent<MovingPlatformTimeInteraction>().waitingtime = 1);
        Host.Step(45);
        Assert.Equal(A, Position);
        Host.Step(110);
        Assert.Equal(B, Position);
        Host.Step(150);
        Assert.Equal(A, Position);
    }
}
