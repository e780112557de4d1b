/*
 * Tests the enemies that respond to light, the cone sentinel, the older enemy scripts and the
 * laser sentinel. Each test builds a player level, places enemies through Enemy with patrol
 * points, and lights them either with Lamp.Beam or with the player's own beam through Beam.
 * Assertions then check patrol state, agent destinations, positions, sounds and whether the player
 * has died after set numbers of steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Light-driven enemies, the cone sentinel, the older enemies and the laser sentinel.
public class EnemyTests : GameTest
{
    /// <summary>
    /// The path object sits at the first point, and there is one child for each remaining point.
    /// Each child is positioned after it is parented, so the positions are world positions. With no
    /// points, no path is made. T is added last, after the agent, collider, renderer and audio
    /// source already exist.
    /// </summary>
    static T Enemy<T>(Vector3 at, params Vector3[] points) where T : Component
    {
        var go = new GameObject("Enemy");
        go.transform.position = at;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<AudioSource>();
        if (points.Length > 0)
        {
            var path = Scenes.Child("Path", go);
            path.AddComponent<ListPos>();
            path.transform.position = points[0];
            foreach (var point in points.Skip(1)) new GameObject("Point").transform.SetParent(path.transform);
            for (int i = 1; i < points.Length; i++) path.transform.GetChild(i - 1).position = points[i];
        }
        return go.AddComponent<T>();
    }

    // The player's beam, aimed down toward +x by the stick.
    void Beam(bool on)
    {
        // Joystick mode is switched on first so the vertical axis is read as the beam stick.
        GameControl.control.joystick = true;
        Host.Axis("LightCone Joystick Vertical", on ? -1 : 0);
    }

    [Fact]
    public void ALightLoverPatrolsThenChasesThePlayersBeamBackToThePlayerAndKills()
    {
        PlayerLevel(() =>
        {
            // The player's LightCollider is tagged PlayerGroup, and whiteLover is set, so the
            // lover follows the player's white beam.
            player.GetComponentInChildren<LightCollider>().tag = "PlayerGroup";
            Enemy<EnemyStateLightLoverPatrol>(new Vector3(2, 0, -4), new Vector3(2, 0, -4), new Vector3(2, 0, -6)).whiteLover = true;
        });
        var enemy = Object.FindObjectOfType<EnemyStateLightLoverPatrol>();
        // Before the beam, the enemy stays in patrol between its two points, z -4 and -6.
        Host.Step(150);
        Assert.True(enemy.IsCurrentStatePatrolState());
        Assert.InRange(enemy.transform.position.z, -6.1f, -3.9f);

        // The enemy is moved onto the line of the beam, and within 5 steps it has left patrol.
        // Sixty steps later the player is dead and one death is counted.
        enemy.transform.position = new Vector3(2, 0, 0);
        Beam(true);
        Host.Step(5);
        Assert.False(enemy.IsCurrentStatePatrolState());
        Host.Step(60);
        Assert.True(player.IsDead());
        Assert.Equal(1, GameControl.control.currentLevel.deaths);
    }

    [Fact]
    public void PatrolWrapsToItsFirstPointAndASinglePointMeansStaying()
    {
        PlayerLevel(() =>
        {
            // The second enemy has a single point, so it has left patrol within 2 steps, while its
            // agent destination is still that point, (-10, 0, 3).
            Enemy<EnemyStateLightFeared>(new Vector3(10, 0, 0), new Vector3(10, 0, 0), new Vector3(12, 0, 0)).precision = 0.1f;
            Enemy<EnemyStateLightFeared>(new Vector3(-10, 0, 0), new Vector3(-10, 0, 3)).name = "Lonely";
        });
        var patrol = Object.FindObjectsOfType<EnemyStateLightFeared>().Single(e => e.name == "Enemy");
        var lonely = GameObject.Find("Lonely").GetComponent<EnemyStateLightFeared>();
        Host.Step(2);
        Assert.False(lonely.IsCurrentStatePatrolState());
        Host.Step(96);
        // The patrolling enemy reaches the far point past x 11.8 and then wraps back toward x 10
        // and its first point.
        Assert.True(patrol.transform.position.x > 11.8f);
        Host.Step(90);
        Assert.True(patrol.transform.position.x < 10.4f);
        Assert.Equal(new Vector3(-10, 0, 3), lonely.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void FearedFreezesWhenLitAndAggressiveChasesOnlyAboveItsThreshold()
    {
        PlayerLevel(() =>
        {
            Enemy<EnemyStateLightFeared>(new Vector3(10, 0, 0), new Vector3(10, 0, 0), new Vector3(14, 0, 0)).name = "Feared";
            var aggressive = Enemy<EnemyStateLightAgressivePatrol>(new Vector3(-10, 0, 0), new Vector3(-10, 0, 0), new Vector3(-14, 0, 0));
            // Under a beam of this strength, with threshold 2, the aggressive enemy stays in
            // patrol while playing Ball_attack1.
            aggressive.lightTreshold = 2;
            global::Lamp.Beam(new Vector3(-10, 0, 0), Color.cyan, 1, 3);
        });
        var feared = GameObject.Find("Feared").GetComponent<EnemyStateLightFeared>();
        var aggressive = Object.FindObjectOfType<EnemyStateLightAgressivePatrol>();
        Host.Step(20);
        Assert.True(aggressive.IsCurrentStatePatrolState());
        Assert.True(aggressive.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Ball_attack1", aggressive.GetComponent<AudioSource>().clip.name);

        float x = feared.transform.position.x;
        // A magenta beam on the feared enemy takes it out of patrol and holds its x within 0.1 of
        // where it was.
        global::Lamp.Beam(feared.transform.position, Color.magenta, 1, 3);
        Host.Step(5);
        Assert.False(feared.IsCurrentStatePatrolState());
        Assert.Equal(x, feared.transform.position.x, 1);
        // Disabling the collider on the last LightCollider found removes the light. Within 110
        // steps the enemy is patrolling again and has moved more than 0.5 along x.
        Object.FindObjectsOfType<LightCollider>().Last().GetComponent<Collider>().enabled = false;
        Host.Step(110);
        Assert.True(feared.IsCurrentStatePatrolState());
        Assert.True(feared.transform.position.x > x + 0.5f);
    }

    [Fact]
    public void ALoverGoesToAnotherEmitterAndStaysThereAWhile()
    {
        PlayerLevel(() => Enemy<EnemyStateLightLoverPatrol>(new Vector3(10, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10)));
        var enemy = Object.FindObjectOfType<EnemyStateLightLoverPatrol>();
        // The lover walks to the yellow emitter 3 units away and reaches x 13 within 0.1.
        var lamp = global::Lamp.Beam(new Vector3(13, 0, 0), Color.yellow, 1, 6);
        Host.Step(150);
        Assert.Equal(13f, enemy.transform.position.x, 1);
        // Once the emitter's collider is off, the lover is still out of patrol after 50 steps and
        // is back in patrol after 150.
        lamp.GetComponent<Collider>().enabled = false;
        Host.Step(50);
        Assert.False(enemy.IsCurrentStatePatrolState());
        Host.Step(100);
        Assert.True(enemy.IsCurrentStatePatrolState());
    }

    [Fact]
    public void SpikesAndToriAnimateWithTheEnemy()
    {
        PlayerLevel(() =>
        {
            var enemy = Enemy<EnemyStateLightLoverPatrol>(new Vector3(10, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10));
            var spikes = Scenes.Child("Spikes", enemy.gameObject);
            // There are three spikes 0.5 apart and six tori, each group under its own animation
            // script.
            for (int i = 0; i < 3; i++) Scenes.Child("Spike", spikes, new Vector3(0.5f * i, 0, 0));
            spikes.AddComponent<AnimationEssaimPointes>();
            var tori = Scenes.Child("Tori", enemy.gameObject);
            for (int i = 0; i < 6; i++) Scenes.Child("Torus" + i, tori);
            tori.AddComponent<AnimationTorus>();
        });
        var enemy = Object.FindObjectOfType<EnemyStateLightLoverPatrol>();
        var spike = GameObject.Find("Spikes").transform.GetChild(0);
        Host.Step(50);
        // After 50 steps the first spike faces mostly toward +z, and the first torus has a yaw of
        // 180.
        Assert.True(spike.forward.z > 0.5f);
        Assert.Equal(180f, GameObject.Find("Torus0").transform.rotation.eulerAngles.y, 1);

        // Placed 0.8 from the player, the enemy is attacking within 2 steps. Five steps later the
        // spike is closer than the enemy itself to the point (0, 1.68, 0).
        enemy.transform.position = new Vector3(0.8f, 0, 0);
        Host.Step(2);
        Assert.True(enemy.IsAttacking());
        Host.Step(5);
        Assert.True(Vector3.Distance(spike.position, new Vector3(0, 1.68f, 0)) < Vector3.Distance(enemy.transform.position, new Vector3(0, 1.68f, 0)));
    }

    [Fact]
    public void TheConeOpensTurnsAndClosesWhenLitAfterItsSleep()
    {
        PlayerLevel(() =>
        {
            // The cone stays inactive while head, body and light are assigned, and the trigger
            // child sits under the light. With timeSleep 2, the cone ignores the beam for a while
            // first.
            var cone = new GameObject("Cone");
            cone.transform.position = new Vector3(10, 0, 0);
            cone.AddComponent<BoxCollider>();
            cone.AddComponent<Animator>();
            cone.AddComponent<AudioSource>();
            cone.AddComponent<EnemyConeSoundManager>();
            cone.SetActive(false);
            var enemy = cone.AddComponent<EnemyCone>();
            enemy.tete = Scenes.Child("Head", cone);
            enemy.corps = Scenes.Child("Body", cone);
            enemy.coneLum = Scenes.Child("ConeLight", cone);
            enemy.coneLum.AddComponent<Light>();
            Scenes.Child("Hit", enemy.coneLum).AddComponent<BoxCollider>().isTrigger = true;
            enemy.timeSleep = 2;
            cone.SetActive(true);
            global::Lamp.Beam(new Vector3(10, 0, 0), Color.yellow);
        });
        var cone = Object.FindObjectOfType<EnemyCone>();
        var light = cone.coneLum.GetComponent<Light>();
        var sound = cone.GetComponent<AudioSource>();
        // After 80 steps under the beam the cone is still idle with its light off. By step 120 it
        // is rotating with the light on and the head raised above 0.3.
        Host.Step(80);
        Assert.False(light.enabled);
        Assert.Same(cone.idleState, cone.currentState);

        Host.Step(40);
        Assert.Same(cone.rotationState, cone.currentState);
        Assert.True(light.enabled);
        Assert.True(cone.tete.transform.position.y > 0.3f);
        Host.Step(50);
        Assert.True(cone.GetComponent<Animator>().GetBool("inRotation"));
        Assert.True(cone.coneLum.transform.rotation.eulerAngles.y > 10);
        Host.Step(100);
        // The three clips must play in this order over one cycle. The cycle ends back in idle with
        // the head within 0.3 of y 0.
        Assert.Equal(new[] { "Light_on", "Cone_warn", "Cone_close" }, sound.played.Select(c => c.name));
        Assert.Same(cone.idleState, cone.currentState);
        Assert.InRange(cone.tete.transform.position.y, -0.3f, 0.3f);
    }

    [Fact]
    public void OlderLoverChasesTheBeamGoesHomeWhenItGoesOffAndTouchingItReloadsTheLevel()
    {
        PlayerLevel(() =>
        {
            // cyanCapable, together with the Cyan Button held for one step, sets the player's beam
            // to cyan, which the cyanLover follows.
            player.GetComponent<PlayerLightColorControl>().cyanCapable = true;
            Enemy<EnemyLightLover>(new Vector3(4, 0, 0)).cyanLover = true;
        });
        var lover = Object.FindObjectOfType<EnemyLightLover>();
        Host.Axis("Cyan Button", 1);
        Host.Step();
        Host.Axis("Cyan Button", 0);
        Beam(true);
        Host.Step(20);
        var agent = lover.GetComponent<NavMeshAgent>();
        // While the beam is on, the lover's destination moves below x 3, away from its home at x
        // 4. Within 2 steps of the beam going off, the destination is home again.
        Assert.True(agent.destination.x < 3);
        Beam(false);
        Host.Step(2);
        Assert.Equal(new Vector3(4, 0, 0), agent.destination);

        // Walking forward into the lover reloads the level, so a new EnemyLightLover instance
        // exists and build index 1 is active.
        Host.Axis("Vertical", 1);
        Host.Step(100);
        Assert.NotSame(lover, Object.FindObjectOfType<EnemyLightLover>());
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void OlderPatrolsHoldOrChaseUnderALovedLight()
    {
        PlayerLevel(() =>
        {
            Enemy<EnemyOld>(new Vector3(-10, 0, 0), new Vector3(-10, 0, 0), new Vector3(-10, 0, 4));
            var feared = Enemy<EnemyLightFearedPatrol>(new Vector3(10, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 6));
            feared.magentaLover = true;
            var patrol = Enemy<EnemyLightLoverPatrol>(new Vector3(20, 0, 0), new Vector3(20, 0, 0), new Vector3(20, 0, 6));
            patrol.magentaLover = true;
            var aggressive = Enemy<EnemyLightLoverAggressivePatrol>(new Vector3(30, 0, 0), new Vector3(30, 0, 0), new Vector3(30, 0, 6));
            aggressive.magentaLover = true;
        });
        var old = Object.FindObjectOfType<EnemyOld>().transform;
        // The loop waits until the old enemy reaches z 3, or 100 steps pass. Twenty steps later it
        // must be between z 0.5 and 2.9, heading back.
        for (int i = 0; i < 100 && old.position.z < 3; i++) Host.Step();
        Host.Step(20);
        Assert.InRange(old.position.z, 0.5f, 2.9f);
        var feared = Object.FindObjectOfType<EnemyLightFearedPatrol>();
        var patrol = Object.FindObjectOfType<EnemyLightLoverPatrol>();
        var aggressive = Object.FindObjectOfType<EnemyLightLoverAggressivePatrol>();
        // Each enemy gets a magenta beam 2 units along +x, named after its type so the patrol's
        // beam can be found later.
        foreach (var enemy in new Component[] { feared, patrol, aggressive })
            global::Lamp.Beam(enemy.transform.position + new Vector3(2, 0, 0), Color.magenta, 1, 4).name = "Beam" + enemy.GetType().Name;
        Host.Step(5);
        // The feared enemy holds the exact spot where it stopped. The patrol enemy and the
        // aggressive one both move more than 0.5 toward their beams.
        Vector3 stop = feared.transform.position;
        Host.Step(40);
        Assert.Equal(stop, feared.transform.position);
        Assert.True(patrol.transform.position.x > 20.5f);
        Assert.True(aggressive.transform.position.x > 30.5f);

        // With the patrol's beam turned off and LaunchNight called, the patrol enemy is back at x
        // 20 within 300 steps.
        var beam = GameObject.Find("Beam" + nameof(EnemyLightLoverPatrol)).GetComponentInChildren<LightCollider>();
        beam.GetComponent<Collider>().enabled = false;
        beam.LaunchNight();
        Host.Step(300);
        Assert.Equal(20f, patrol.transform.position.x, 1);
    }

    [Fact]
    public void TheLaserSizesItsBeamTurnsToALightAndKills()
    {
        PlayerLevel(() =>
        {
            // The floor is 20 by 20, centred on x 6 with a height of 1 and its centre at y -0.5,
            // so its top surface is at y 0.
            var floor = new GameObject("Floor").AddComponent<BoxCollider>();
            floor.size = new Vector3(20, 1, 20);
            floor.transform.position = new Vector3(6, -0.5f, 0);
            var laser = new GameObject("Laser");
            laser.transform.position = new Vector3(6, 0, 0);
            laser.layer = 9;
            laser.AddComponent<CapsuleCollider>();
            laser.AddComponent<CapsuleCollider>().radius = 0.1f;
            laser.SetActive(false);
            // The second capsule, with radius 0.1, is the beam whose height is checked. mask 1
            // selects only layer 0, so the layer-9 body sphere of radius 1.5 is not hit. The
            // maximum length is 10.
            var enemy = laser.AddComponent<EnemyLaser>();
            enemy.mask = 1;
            (enemy.allowChangeOfSizeOFBar, enemy.maxLaserLength) = (true, 10);
            Scenes.Child("Bar", laser);
            var body = Scenes.Child("Body", laser);
            body.layer = 9;
            body.AddComponent<SphereCollider>().radius = 1.5f;
            enemy.laserLength = laser.transform.GetChild(0);
            // The head sits 3 above the laser.
            enemy.headPosition = Scenes.Child("Head", laser, new Vector3(0, 3, 0)).transform;
            enemy.centerSphere = Scenes.Child("Star", laser);
            enemy.centerSphere.AddComponent<MeshRenderer>();
            enemy.centerSphere.AddComponent<Light>();
            enemy.rotator = enemy.centerSphere.AddComponent<AnimationRotation>();
            laser.SetActive(true);
            global::Lamp.Beam(new Vector3(6, 0, 2), Color.yellow);
        });
        var laser = Object.FindObjectOfType<EnemyLaser>();
        Host.Step(100);
        // With the floor in place, the beam capsule's height is 2.9.
        Assert.Equal(2.9f, laser.GetComponents<CapsuleCollider>()[1].height, 2);
        // The floor leaves the beam and comes back to the same spot: the beam is cut again.
        var floor = GameObject.Find("Floor").transform;
        floor.position += new Vector3(0, -50, 0);
        Host.Step(2);
        Assert.NotEqual(2.9f, laser.GetComponents<CapsuleCollider>()[1].height, 2);
        floor.position -= new Vector3(0, -50, 0);
        Host.Step(5);
        Assert.Equal(2.9f, laser.GetComponents<CapsuleCollider>()[1].height, 2);
        // By now the laser faces toward the lamp at z 2, and its star spins at rotationOfStarHigh.
        Assert.True(laser.transform.forward.z > 0.5f);
        Assert.Equal(laser.rotationOfStarHigh, laser.rotator.rotationSpeed);

        // The player's velocity is cleared and the player walks forward into the laser, dying
        // within 150 steps.
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Host.Axis("Vertical", 1);
        Host.Step(150);
        Assert.True(player.IsDead());
    }
}
