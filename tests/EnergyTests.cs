/*
 * Drives the level's energy loop through the real input path: taking raw energy from a source,
 * placing it into machines, throwing spheres with and without priming, and what powered or drained
 * machines do to the bridge, the lift and the player. Each test loads the level with Level() and
 * waits one frame so scene objects have run their start-up. Only then does Put move the player and
 * Press or Frames feed keys. Objects are found by name on every use, so assertions read whatever
 * the scene holds at that moment, including spheres spawned or destroyed mid-test.
 */
using UnityEngine;
using Xunit;
using static Play;

public class EnergyTests
{
    /// <summary>
    /// Looked up on each access rather than cached, so every test sees the converter of the scene
    /// it just loaded.
    /// </summary>
    static EnergyConverter Converter { get { return Get<EnergyConverter>("Converter"); } }
    static GameObject Bridge { get { return GameObject.Find("Bridge"); } }

    /// <summary>
    /// Holds Mouse1 for 185 frames when any key is passed, which primes the sphere, or for one
    /// frame otherwise. Only the array's length matters, not which keys it holds. The trailing
    /// empty frame lets the button go, and the release is what sends the sphere.
    /// </summary>
    static void Throw(params KeyCode[] keys)
    {
        Frames(keys.Length > 0 ? 185 : 1, KeyCode.Mouse1);
        Frames(1);
    }

    [Fact]
    public void InteractTakesRawEnergyOfThePlayersDimensionIntoEmptyHands()
    {
        Level();
        Frames(1);
        // Facing -90 turns forward to minus x. The first interact comes before any dimension key
        // and must leave the hands empty. After Alpha1 the same press yields blue energy parented
        // to the hands.
        Put(new Vector3(0f, 1f, 3f), -90f);
        Press(KeyCode.Mouse0);
        Assert.False(Energy.hasEnergy);
        Press(KeyCode.Alpha1);
        Press(KeyCode.Mouse0);
        GameObject held = GameObject.Find("HeldEnergy");
        Assert.Equal("Blue", held.tag);
        Assert.Same(Hands.transform, held.transform.parent);
        Assert.True(Energy.hasEnergy);
        Assert.Same(held, Energy.heldEnergy);
        // A second interact while holding must not pull another sphere: exactly one Blue-tagged
        // object remains.
        Press(KeyCode.Mouse0);
        Assert.Single(GameObject.FindGameObjectsWithTag("Blue"));
    }

    [Fact]
    public void InteractPlacesHeldEnergyOfTheColoursAMachineTakes()
    {
        Level();
        Frames(1);
        Put(new Vector3(0f, 1f, 8f), 90f);
        // GrabThrownEnergy puts a sphere of the named colour straight into the hands, so no source
        // is needed. The converter refuses yellow, so it stays held.
        Hands.GrabThrownEnergy("Yellow");
        Press(KeyCode.Mouse0);
        Assert.True(Energy.hasEnergy);
        Assert.False(Converter.hasEnergy);
        Object.Destroy(Energy.heldEnergy);
        Hands.GrabThrownEnergy("Blue");
        Press(KeyCode.Mouse0);
        Assert.True(Converter.hasEnergy);
        Assert.False(Energy.hasEnergy);
        Assert.Null(GameObject.Find("HeldEnergy"));
        // The power source by the lift takes yellow, and the same press turns the Elevator's
        // machine on.
        Put(new Vector3(0.75f, 1f, 29f), 90f);
        Hands.GrabThrownEnergy("Yellow");
        Press(KeyCode.Mouse0);
        Assert.True(Get<PowerSource>("PowerSource").hasEnergy);
        Assert.True(Get<MachineScript>("Elevator").turnedOn);
        Assert.False(Energy.hasEnergy);
    }

    [Fact]
    public void ReleasingThrowSendsTheSphereAtTheAimAndHoldingFirstPrimesIt()
    {
        Level();
        Frames(1);
        Put(new Vector3(0f, 1f, 8f), 90f);
        Hands.GrabThrownEnergy("Blue");
        Frames(1);
        Throw();
        GameObject thrown = GameObject.Find("ThrownEnergy");
        // Facing 90 points forward along plus x, so an unprimed release gives speed 5 almost
        // wholly along x. The check above 4.5 confirms the aim as well as the speed.
        Assert.Equal(5f, thrown.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.True(thrown.GetComponent<Rigidbody>().velocity.x > 4.5f);
        Assert.True(Playing("BlueThrowAudio"));
        Assert.False(Energy.hasEnergy);
        Assert.False(thrown.GetComponent<ThrownEnergy>().primed);
        Frames(30);
        Assert.True(Converter.hasEnergy);
        // Unity's bool conversion reads a destroyed object as false, so this shows the sphere was
        // used up on reaching the converter within 30 frames.
        Assert.False(thrown);
        Hands.GrabThrownEnergy("Red");
        Frames(1);
        // Holding for 185 frames before release primes the sphere: its ProximityEffect trigger is
        // enabled and its lifetime is 3.
        Throw(KeyCode.Mouse1);
        thrown = GameObject.Find("ThrownEnergy");
        Assert.True(thrown.GetComponent<ThrownEnergy>().primed);
        Assert.True(thrown.transform.Find("ProximityEffect").GetComponent<SphereCollider>().enabled);
        Assert.Equal(3f, thrown.GetComponent<ThrownEnergy>().lifetime);
        Assert.True(Playing("RedThrowAudio"));
    }

    [Fact]
    public void ThrownEnergyPowersOrDrainsTheMachineItHitsAndSetsItsCollisionIgnoresOnce()
    {
        Level();
        Frames(1);
        Put(new Vector3(0f, 1f, 29f), 90f);
        Hands.GrabThrownEnergy("Yellow");
        Frames(1);
        Throw();
        Frames(1);
        // Both layer-pair ignores must already be in place one frame after the first throw.
        Assert.True(Physics.GetIgnoreLayerCollision(14, 16) && Physics.GetIgnoreLayerCollision(11, 13));
        Frames(30);
        Assert.True(Get<PowerSource>("PowerSource").hasEnergy);
        Assert.True(Get<MachineScript>("Elevator").turnedOn);
        Hands.GrabThrownEnergy("Red");
        Frames(1);
        Throw();
        Frames(30);
        Assert.False(Get<PowerSource>("PowerSource").hasEnergy);
        Assert.Null(GameObject.Find("ThrownEnergy"));
    }

    [Fact]
    public void ThrownSpheresDieOrStopByColourAndAnEmptyHandedPlayerCatchesThem()
    {
        Level();
        Frames(1);
        Put(new Vector3(0f, 1f, 3f), -90f);
        Hands.GrabThrownEnergy("Yellow");
        Frames(1);
        Throw();
        // At this spot a yellow sphere is gone within 90 frames, while a red one thrown the same
        // way is still there but at rest.
        Frames(90);
        Assert.Null(GameObject.Find("ThrownEnergy"));
        Hands.GrabThrownEnergy("Red");
        Frames(1);
        Throw();
        Frames(90);
        GameObject red = GameObject.Find("ThrownEnergy");
        Assert.Equal(0f, red.GetComponent<Rigidbody>().velocity.magnitude);
        // Walking forward 45 frames with empty hands reaches the resting red sphere and catches
        // it. This fills the hands and destroys the scene object.
        Frames(45, KeyCode.W);
        Assert.True(Energy.hasEnergy);
        Assert.False(red);
        Throw();
        Frames(30);
        Assert.False(Energy.hasEnergy);
        // A one-frame interact press picks the thrown red back up, leaving a held object tagged
        // Red.
        Frames(1, KeyCode.Mouse0);
        Assert.True(Energy.hasEnergy);
        Assert.Equal("Red", Energy.heldEnergy.tag);
        Object.Destroy(Energy.heldEnergy);
        Put(new Vector3(0f, 1f, 5f), -90f);
        Hands.GrabThrownEnergy("Blue");
        Frames(1);
        Throw();
        Frames(90);
        GameObject blue = GameObject.Find("ThrownEnergy");
        Assert.True(blue.GetComponent<Rigidbody>().velocity.x > 4.5f);
        Put(new Vector3(0f, 1f, 3f), -90f);
        Frames(300);
        Assert.False(blue);
    }

    [Fact]
    public void APrimedRedSphereDrainsAConverterWhichPowersBackUpAfterItLeaves()
    {
        Level();
        Frames(1);
        Converter.Energize("Blue");
        Put(new Vector3(0f, 1f, 5f));
        Hands.GrabThrownEnergy("Red");
        Frames(1);
        Throw(KeyCode.Mouse1);
        // The primed red sphere has drained the converter and turned off the bridge's collider
        // within 20 frames. The converter is still empty at frame 120. By frame 260 after the
        // throw it has powered back up and the collider is on again.
        Frames(20);
        Assert.False(Converter.hasEnergy);
        Assert.False(Bridge.GetComponent<BoxCollider>().enabled);
        Frames(100);
        Assert.False(Converter.hasEnergy);
        Frames(140);
        Assert.True(Converter.hasEnergy);
        Assert.True(Bridge.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ABlueConverterShowsTheBridgeRedHidesItAndAWrongDimensionCorruptsIt()
    {
        Level();
        Frames(1);
        // The bridge starts with neither renderer nor collider until the converter holds blue.
        Assert.False(Bridge.GetComponent<MeshRenderer>().enabled || Bridge.GetComponent<BoxCollider>().enabled);
        Put(new Vector3(0f, 1f, 8f), 90f);
        Hands.GrabThrownEnergy("Blue");
        Press(KeyCode.Mouse0);
        Assert.True(Bridge.GetComponent<MeshRenderer>().enabled && Bridge.GetComponent<BoxCollider>().enabled);
        Assert.True(Get<Animator>("ConverterMachine").GetBool("Start"));
        Assert.True(Get<ParticleSystem>("BlueMachineParticles").isPlaying);
        // Alpha2 switches to red while the converter runs on blue: the glass becomes
        // WrongDimension and the bridge records Red as its corruption. The same key again clears
        // both.
        Press(KeyCode.Alpha2);
        Assert.Equal("WrongDimension", Get<MeshRenderer>("Glass").material.name);
        Assert.Equal("Red", Bridge.GetComponent<EnergyObject>().corruptionType);
        Press(KeyCode.Alpha2);
        Assert.Null(Bridge.GetComponent<EnergyObject>().corruptionType);
        Assert.Equal("On", Get<MeshRenderer>("Glass").material.name);
        Hands.GrabThrownEnergy("Red");
        // Red placed into a blue converter shuts it down, hiding the bridge and clearing the
        // animator's Start flag.
        Press(KeyCode.Mouse0);
        Assert.False(Bridge.GetComponent<MeshRenderer>().enabled || Bridge.GetComponent<BoxCollider>().enabled);
        Assert.False(Get<Animator>("ConverterMachine").GetBool("Start"));
    }

    [Fact]
    public void ARedCorruptedBridgeSlowsThePlayerStageByStageAndAYellowOneThrowsItAbout()
    {
        Level();
        Frames(1);
        Converter.Energize("Blue");
        Put(new Vector3(0f, 1f, 11f));
        Press(KeyCode.Alpha2);
        RigidbodyFirstPersonController.MovementSettings movement = Player.GetComponent<RigidbodyFirstPersonController>().movementSettings;
        Assert.True(movement.redCorruption);
        // The stage climbs with time: 2 after 31 more frames, 3 after a further 60.
        Frames(31);
        Assert.Equal(2, movement.redCorruptionStage);
        Frames(60);
        Assert.Equal(3, movement.redCorruptionStage);
        float z = Player.transform.position.z;
        Frames(15, KeyCode.W);
        // At stage 3, fifteen frames of forward input gain 0.25 in z, against the 1 unit an
        // unslowed walk gains in the same frames.
        Assert.Equal(0.25f, Player.transform.position.z - z, 2);
        Put(new Vector3(0f, 1f, 16f));
        Frames(2);
        Assert.False(movement.redCorruption);
        Put(new Vector3(0f, 1f, 12f));
        Frames(31);
        Frames(15, KeyCode.W);
        // Back on the bridge at z 12, 31 idle frames and 15 walking frames end at 12.25, the same
        // 0.25 gain as at stage 3.
        Assert.Equal(12.25f, Player.transform.position.z, 2);
        Put(new Vector3(0f, 1f, 12f));
        Press(KeyCode.Alpha3);
        Frames(5);
        Assert.True(Player.transform.position.y > 1.1f);
        Frames(20);
        Assert.True(Mathf.Abs(Player.transform.position.z - 12f) > 0.5f);
        // A second bridge, made by hand with corruptionType Yellow and no converter, lifts the
        // player the same way.
        EnergyObject far = Scenes.Block("FarBridge", new Vector3(100f, -0.25f, 100f), new Vector3(4f, 0.5f, 4f)).AddComponent<EnergyObject>();
        far.objectType = "Bridge";
        far.corruptionType = "Yellow";
        Put(new Vector3(100f, 1f, 100f));
        Frames(5);
        Assert.True(Player.transform.position.y > 1.1f);
    }

    [Fact]
    public void YellowPowersTheLiftSpinsTheRingsAndPlaysParticlesAndRedUndoesIt()
    {
        Level();
        Frames(1);
        Transform ring = GameObject.Find("OuterRing").transform;
        Put(new Vector3(0.75f, 1f, 29f), 90f);
        Hands.GrabThrownEnergy("Yellow");
        Press(KeyCode.Mouse0);
        Assert.True(Get<ParticleSystem>("Sparks").isPlaying);
        float angle = ring.eulerAngles.y;
        Frames(100);
        // After 100 powered frames the elevator has risen 3 units to y 2.75, with the ring turning
        // and the player riding at about y 4.
        Assert.Equal(new Vector3(0f, 2.75f, 29f), GameObject.Find("Elevator").transform.position);
        Assert.NotEqual(angle, ring.eulerAngles.y);
        Assert.Equal(4f, Player.transform.position.y, 1);
        // EnergizeMachine with Red undoes it at once. After 200 frames the elevator is back at y
        // -0.25, and two reads 10 frames apart show the ring has stopped.
        Get<PowerSource>("PowerSource").EnergizeMachine("Red");
        Assert.False(Get<ParticleSystem>("Sparks").isPlaying);
        Assert.False(Get<MachineScript>("Elevator").turnedOn);
        Frames(200);
        Assert.Equal(new Vector3(0f, -0.25f, 29f), GameObject.Find("Elevator").transform.position);
        angle = ring.eulerAngles.y;
        Frames(10);
        Assert.Equal(angle, ring.eulerAngles.y);
    }
}
