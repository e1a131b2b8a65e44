/*
 * Exercises the level's interactive world: buttons and the machines they switch by tag, pushing
 * and stacking boxes, pressure plates including a pair that must both be held, moving platforms
 * and doors, magnets, objects seen in only one dimension, and decorative spinners. Many tests
 * build extra objects in code with Scenes.Make, Block, Box and Zone. Their fields are set before
 * the first frame so start-up sees them. The player is then moved with Put, and a counted number
 * of frames passes before positions are read.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WorldTests
{
    /// <summary>
    /// World y of the named object, for obstacles and gates that move only vertically.
    /// </summary>
    static float Y(string name) { return GameObject.Find(name).transform.position.y; }

    [Fact]
    public void InteractPressesTheButtonWhichLowersTheObstacleUntilItComesBack()
    {
        Level();
        Frames(1);
        Put(new Vector3(0f, 1f, 16f), -90f);
        // Facing minus x at z 16, interact presses the button: Pressed is set and the obstacle
        // drops from 2 to -2.5.
        Press(KeyCode.Mouse0);
        Animator button = Get<Animator>("Button");
        Assert.True(button.GetBool("Pressed"));
        Assert.Equal(-2.5f, Y("Obstacle"), 3);
        button.SetBool("Pressed", false);
        Frames(300);
        Assert.Equal(2f, Y("Obstacle"), 3);
        Assert.True(button.GetBool("Pressed"));
    }

    [Fact]
    public void AButtonSwitchesWhatItControlsByTagAndShowsItByItsMaterial()
    {
        Level();
        GameObject button = Scenes.Block("Switch", new Vector3(-2f, 1.5f, 2f), Vector3.one * 0.5f, "Button");
        ManualTriggerScript trigger = button.AddComponent<ManualTriggerScript>();
        // The materials are set before the first frame, so the button already shows MachineOff.
        trigger.machineOn = new Material("MachineOn");
        trigger.machineOff = new Material("MachineOff");
        trigger.controlledObject = GameObject.Find("Elevator");
        Frames(1);
        Assert.Equal("MachineOff", button.GetComponent<MeshRenderer>().material.name);
        Put(new Vector3(0f, 1f, 2f), -90f);
        // Each interact toggles the elevator, and the button's material follows.
        Press(KeyCode.Mouse0);
        Assert.True(Get<MachineScript>("Elevator").turnedOn);
        Assert.Equal("MachineOn", button.GetComponent<MeshRenderer>().material.name);
        Press(KeyCode.Mouse0);
        Assert.False(Get<MachineScript>("Elevator").turnedOn);

        // Triggered reaches each object by its tag. A MovingPlatform is turned on, and a
        // MagnetMachine's child magnet is turned on. Both AnimationController children of an
        // AnimatedObject end off, with the button showing MachineOff. A Barrier is deactivated.
        MovingPlatform platform = new GameObject("Platform") { tag = "MovingPlatform" }.AddComponent<MovingPlatform>();
        trigger.controlledObject = platform.gameObject;
        trigger.Triggered();
        Assert.True(platform.turnedOn);
        GameObject machine = new GameObject("MagnetMachine") { tag = "MagnetMachine" };
        MagnetScript magnet = Scenes.Make("Magnet", Vector3.zero, machine.transform).AddComponent<MagnetScript>();
        trigger.controlledObject = machine;
        trigger.Triggered();
        Assert.True(magnet.TurnedOn);
        GameObject animated = new GameObject("Animated") { tag = "AnimatedObject" };
        AnimationController first = Scenes.Make("A", Vector3.zero, animated.transform).AddComponent<AnimationController>();
        AnimationController second = Scenes.Make("B", Vector3.zero, animated.transform).AddComponent<AnimationController>();
        trigger.controlledObject = animated;
        trigger.Triggered();
        Assert.False(first.turnedOn || second.turnedOn);
        Assert.Equal("MachineOff", button.GetComponent<MeshRenderer>().material.name);
        GameObject barrier = new GameObject("Barrier") { tag = "Barrier" };
        trigger.controlledObject = barrier;
        trigger.Triggered();
        Assert.False(barrier.activeSelf);
    }

    [Fact]
    public void HoldingInteractAtABoxMovesItWithThePlayerAndLocksTheView()
    {
        Level();
        Frames(1);
        Transform box = GameObject.Find("Box").transform;
        // The player stands at x -3.5 facing minus z toward the box and looks down 30. Holding
        // interact and S for 30 frames drags the box past z 0.3 and locks the view.
        Put(new Vector3(-3.5f, 1f, 0.3f), 180f);
        Look("Mouse Y", -30f);
        Frames(30, KeyCode.Mouse0, KeyCode.S);
        Assert.True(Get<AimingScript>("AimingScript").lockCamera);
        Assert.True(Get<Animator>("Hands").GetBool("Push"));
        Assert.True(box.position.z > 0.3f);
        // The player-to-box gap holds to one decimal while walking forward with interact still
        // held.
        float gap = Player.transform.position.z - box.position.z;
        Frames(30, KeyCode.Mouse0, KeyCode.W);
        Assert.Equal(gap, Player.transform.position.z - box.position.z, 1);
        // Two idle frames release the box and the view; walking back alone then leaves the box's z
        // unchanged.
        Frames(2);
        Assert.False(Get<AimingScript>("AimingScript").lockCamera);
        Assert.False(Get<Animator>("Hands").GetBool("Push"));
        float z = box.position.z;
        Frames(10, KeyCode.S);
        Assert.Equal(z, box.position.z, 3);
    }

    [Fact]
    public void LookingAwayFromAPushedStackedBoxReleasesAndRestacksIt()
    {
        Level();
        // TopBox is placed above the level's Box at z -1 and is stacked after three frames.
        GameObject top = Scenes.Box("TopBox", new Vector3(-3.5f, 2.25f, -1f));
        Frames(3);
        StackingScript stacking = top.GetComponentInChildren<StackingScript>();
        Assert.True(stacking.stacked);
        Put(new Vector3(-3.5f, 1f, 0.3f), 180f);
        // One interact frame at the stack unstacks it. Turning to yaw 90 with interact still held
        // stacks it again and frees the view.
        Frames(1, KeyCode.Mouse0);
        Assert.False(stacking.stacked);
        Player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Frames(1, KeyCode.Mouse0);
        Assert.True(stacking.stacked);
        Assert.False(Get<AimingScript>("AimingScript").lockCamera);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AStackedBoxFollowsTheOneBelowUntilPulledAwayAndTerrainFreezesAColouredBox()
    {
        Level();
        GameObject top = Scenes.Box("TopBox", new Vector3(-3.5f, 2.25f, -1f));
        GameObject blue = Scenes.Box("BlueBox", new Vector3(3f, 0.75f, 0f), 12);
        Scenes.Make("TerrainCollider", Vector3.zero, blue.transform, "MovableBox", 12).AddComponent<BoxCollider>();
        Scenes.Zone("Terrain", new Vector3(3f, 0.5f, 0f), new Vector3(2f, 1f, 2f)).AddComponent<BoxTerrainColliderScript>();
        Frames(3);
        // Moving the lower box 1 in x carries the stacked box from x -3.5 to -2.5 in one frame.
        GameObject.Find("Box").transform.position += new Vector3(1f, 0f, 0f);
        Frames(1);
        Assert.Equal(-2.5f, top.transform.position.x, 3);
        StackingScript stacking = top.GetComponentInChildren<StackingScript>();
        // Clearing stacked and moving the top box 2 in z ends stillStacking.
        stacking.stacked = false;
        top.transform.position += new Vector3(0f, 0f, 2f);
        Frames(1);
        Assert.False(stacking.stillStacking);
        // The layer 12 blue box inside a BoxTerrainColliderScript zone reports terrainCollision.
        // It also turns its TerrainCollider child into a trigger and freezes all motion.
        Assert.True(blue.GetComponent<MovableBoxScript>().terrainCollision);
        Assert.True(blue.transform.Find("TerrainCollider").GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(RigidbodyConstraints.FreezeAll, blue.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void StandingOnThePlateOpensTheDoorAndSteppingOffClosesIt()
    {
        Level();
        Frames(1);
        Transform door = GameObject.Find("LeftDoor").transform;
        // Standing at z 21 for 60 frames slides the left door past x -7 and gives the plate
        // yellow's green channel. Stepping to z 19 for 120 frames brings the door back past x
        // -3.5.
        Put(new Vector3(0f, 1f, 21f));
        Frames(60);
        Assert.True(door.position.x < -7f);
        Assert.Equal(Color.yellow.g, Get<MeshRenderer>("PressurePlate").material.color.g);
        Put(new Vector3(0f, 1f, 19f));
        Frames(120);
        Assert.True(door.position.x > -3.5f);
    }

    [Fact]
    public void ABoxKeepsAPlatePressedAMultiTriggerNeedsBothPlatesAndAPrimedBlueSphereWorksAPlainPlate()
    {
        Level();
        Scenes.Box("Weight", new Vector3(-1f, 0.75f, 21f));
        GameObject gate = Scenes.Block("Gate", new Vector3(4f, 2f, -3f), Vector3.one, "Obstacle");
        gate.AddComponent<TimedObstacle>().yChange = -3f;
        gate.GetComponent<TimedObstacle>().timed = false;
        // Both new plates report to one MultiTrigger, whose gate has yChange -3 and timed off.
        GameObject both = Scenes.Make("Both", Vector3.zero, null, "MultiTrigger");
        both.AddComponent<MultiTriggerScript>().controlledObject = gate;
        foreach (Vector3 at in new[] { new Vector3(2f, 0.05f, 0f), new Vector3(2f, 0.05f, 4f) })
        {
            PressurePlate plate = Scenes.Zone("Plate", at, new Vector3(1.5f, 0.1f, 1.5f)).AddComponent<PressurePlate>();
            plate.gameObject.AddComponent<MeshRenderer>();
            plate.standIn = true;
            plate.controlledObject = both;
        }
        Frames(2);
        Put(new Vector3(1f, 1f, 21f));
        Frames(2);
        Put(new Vector3(1f, 1f, 19f));
        Frames(2);
        Assert.False(Get<DoorController>("Doors").turnedOn);
        Put(new Vector3(2f, 1f, -0.5f));
        Frames(2);
        Scenes.Box("Weight2", new Vector3(2f, 0.75f, 1.2f));
        Frames(2);
        // With only the first plate held, the gate stays at 2. Stepping to the second drops it by
        // yChange, 2 - 3 = -1, so the first still counts as held once the player leaves it.
        // Stepping off both returns the gate to 2.
        Assert.Equal(2f, Y("Gate"), 3);
        Put(new Vector3(2f, 1f, 4f));
        Frames(2);
        Assert.Equal(-1f, Y("Gate"), 3);
        Put(new Vector3(0f, 1f, -2f));
        Frames(2);
        Assert.Equal(2f, Y("Gate"), 3);

        // A vertical Target plate at z 2 controls the level's Obstacle. The player still faces
        // plus z from z -2. The primed blue sphere is released on the first of the 60 idle frames
        // and lowers the obstacle to -2.5, the same drop the button gives.
        PressurePlate target = Scenes.Zone("Target", new Vector3(0f, 1.5f, 2f), new Vector3(2f, 2f, 0.2f)).AddComponent<PressurePlate>();
        target.gameObject.AddComponent<MeshRenderer>();
        target.controlledObject = GameObject.Find("Obstacle");
        Hands.GrabThrownEnergy("Blue");
        Frames(185, KeyCode.Mouse1);
        Frames(60);
        Assert.Equal(-2.5f, Y("Obstacle"), 3);
    }

    [Fact]
    public void PlatformsPatrolOrParkAndCarryRidersAndNormalDoorsTurn()
    {
        Level();
        GameObject root = Scenes.Make("Lift", Vector3.zero);
        GameObject deck = Scenes.Block("MovingPlatform", new Vector3(3f, 0.25f, -2f), new Vector3(2f, 0.5f, 2f), "Untagged", 0, root.transform);
        Scenes.Zone("Rider", new Vector3(3f, 1f, -2f), new Vector3(2f, 1f, 2f)).transform.SetParent(deck.transform);
        GameObject.Find("Rider").AddComponent<HoldCharacter>();
        MovingPlatform platform = root.AddComponent<MovingPlatform>();
        // Waypoints lie at z -2, 1 and 4, three apart, at the deck's height.
        for (int i = 0; i < 3; i++) platform.waypoints.Add(Scenes.Make("Waypoint" + i, new Vector3(3f, 0.25f, -2f + 3f * i)).transform);
        platform.MovingPlatformTransform = deck.transform;
        platform.MoveSpeed = 3f;
        platform.waitingTime = 0.5f;
        platform.patrolMode = platform.turnedOn = true;
        DoorScript door = Scenes.Block("Hatch", new Vector3(-3f, 2f, 6f), Vector3.one).AddComponent<DoorScript>();
        door.onPositionRotation = new Vector3(0f, 90f, 0f);
        DoorScript back = Scenes.Block("Hatch2", new Vector3(-4.5f, 2f, 6f), Vector3.one).AddComponent<DoorScript>();
        back.onPositionRotation = new Vector3(0f, -90f, 0f);
        Put(new Vector3(3f, 1.5f, -2f));
        Frames(90);
        // After 90 frames the deck is at the middle waypoint, and the player is parented to Rider
        // and carried to z 1. After 110 more frames the deck is at the last waypoint.
        Assert.Equal(1f, deck.transform.position.z, 2);
        Assert.Equal("Rider", Player.transform.parent.name);
        Assert.Equal(1f, Player.transform.position.z, 0);
        Frames(110);
        Assert.Equal(4f, deck.transform.position.z, 2);
        // The doors turn toward their on rotations; -90 reads back from eulerAngles as 270.
        Assert.True(door.transform.eulerAngles.y > 85f);
        Assert.Equal(270f, back.transform.eulerAngles.y, 0);
        platform.patrolMode = platform.turnedOn = false;
        root.AddComponent<BoxCollider>().enabled = false;
        // With patrol and power off, a changer with turnOffIndex1 of 1 sets the platform's
        // nonPatrolTurnOffIndex to 1. The deck then stays at the middle waypoint, z 1.
        MovingPlatformTargetChanger changer = root.AddComponent<MovingPlatformTargetChanger>();
        changer.movingPlatform = platform;
        changer.turnOffIndex1 = 1;
        Frames(60);
        Assert.Equal(1, platform.nonPatrolTurnOffIndex);
        Assert.Equal(1f, deck.transform.position.z, 2);
    }

    [Fact]
    public void AMagnetPullsABoxToItsTargetAndDropsItWhenOffAndAPlateSlidesAMover()
    {
        Level();
        GameObject magnet = Scenes.Make("Magnet", new Vector3(-3.5f, 2f, -1f));
        magnet.transform.localScale = new Vector3(3f, 5f, 3f);
        magnet.AddComponent<MeshCollider>().isTrigger = true;
        // The magnet's trigger is scaled 3 by 5 by 3 around (-3.5, 2, -1), with its target at y 3.
        // Both effect fields share one particle system.
        MagnetScript pull = magnet.AddComponent<MagnetScript>();
        pull.targetPos = Scenes.Make("Target", new Vector3(-3.5f, 3f, -1f)).transform;
        pull.magnetOnEffect = pull.pullEffect = magnet.AddComponent<ParticleSystem>();
        pull.MoveSpeed = 2f;
        pull.TurnedOn = true;
        GameObject mover = Scenes.Block("Mover", new Vector3(2f, 4f, 2f), Vector3.one, "MagnetMover");
        MagnetMoverScript slide = mover.AddComponent<MagnetMoverScript>();
        slide.leftBoundary = 0f;
        slide.moveSpeed = 2f;
        PressurePlate plate = Scenes.Zone("PressurePlateLeft", new Vector3(2f, 0.05f, 2f), new Vector3(1.5f, 0.1f, 1.5f)).AddComponent<PressurePlate>();
        plate.gameObject.AddComponent<MeshRenderer>();
        plate.standIn = true;
        plate.controlledObject = mover;
        Frames(10);
        Scenes.Box("Closer", new Vector3(-3.5f, 3.2f, 0.6f));
        Frames(80);
        Transform box = GameObject.Find("Box").transform;
        // The level's Box ends exactly at the target with gravity off. Turning the magnet off
        // restores gravity, and the box lands at y 0.75.
        Assert.Equal(new Vector3(-3.5f, 3f, -1f), box.position);
        Assert.False(box.GetComponent<Rigidbody>().useGravity);
        pull.TurnedOn = false;
        Frames(60);
        Assert.True(box.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(0.75f, box.position.y, 2);
        Put(new Vector3(2f, 1f, 2f));
        Frames(30);
        // Standing on the plate for 30 frames slides the mover from x 2 to 1; stepping off leaves
        // it there.
        Assert.Equal(1f, mover.transform.position.x, 2);
        Put(new Vector3(0f, 1f, 0f));
        Frames(30);
        Assert.Equal(1f, mover.transform.position.x, 2);
    }

    [Fact]
    public void DimensionObjectsShowOnlyInTheirDimensionChildrenToo()
    {
        Level();
        GameObject ghost = Scenes.Make("Ghost", new Vector3(2f, 1f, 2f), null, "Untagged", 12);
        MeshRenderer look = ghost.AddComponent<MeshRenderer>();
        ParticleSystem glow = ghost.AddComponent<ParticleSystem>();
        ParticleRenderer sparkle = Scenes.Make("Sparkle", Vector3.zero, ghost.transform).AddComponent<ParticleRenderer>();
        ghost.AddComponent<DimensionObject>();
        GameObject tunnel = Scenes.Make("Tunnel", Vector3.zero, null, "Tunnel", 13);
        GameObject part = Scenes.Make("Part", Vector3.zero, tunnel.transform);
        tunnel.AddComponent<DimensionObject>();
        Frames(1);
        // At the start, neither the layer 12 ghost's renderers nor the Tunnel-tagged layer 13
        // object's child are shown.
        Assert.False(look.enabled || sparkle.enabled || part.activeSelf);
        Press(KeyCode.Alpha1);
        // Alpha1 shows the ghost's renderer and child renderer and plays its particles, while the
        // tunnel child stays inactive. Alpha2 reverses both.
        Assert.True(look.enabled && sparkle.enabled && glow.isPlaying);
        Assert.False(part.activeSelf);
        Press(KeyCode.Alpha2);
        Assert.False(look.enabled || sparkle.enabled || glow.isPlaying);
        Assert.True(part.activeSelf);
    }

    [Fact]
    public void DecorSpinsSwingsAndAnimatesAsSwitched()
    {
        Level();
        RotateDiscoSphere disco = Scenes.Make("Disco", Vector3.zero).AddComponent<RotateDiscoSphere>();
        disco.RotateSpeed = 90f;
        disco.RotUp = true;
        SwingingHammer swing = Scenes.Make("Hammers", Vector3.zero).AddComponent<SwingingHammer>();
        Animator arm = Scenes.Make("Arm", Vector3.zero, swing.transform).AddComponent<Animator>();
        ControlSpinning control = Scenes.Make("Spinner", Vector3.zero).AddComponent<ControlSpinning>();
        Spinaroonie rotor = Scenes.Make("Rotor", Vector3.zero, control.transform).AddComponent<Spinaroonie>();
        rotor.rotateZ = true;
        rotor.speed = 180f;
        GameObject animated = Scenes.Make("Animated", Vector3.zero);
        Animator animator = animated.AddComponent<Animator>();
        animator.enabled = false;
        AnimationController animation = animated.AddComponent<AnimationController>();
        animation.turnedOn = false;
        Frames(60);
        // After 60 frames at RotateSpeed 90 the disco's yaw reads 90. The arm runs at speed 1
        // while the hammers are on, and the disabled animator stays off.
        Assert.Equal(90f, disco.transform.eulerAngles.y, 0);
        Assert.Equal(1f, arm.speed);
        Assert.False(animator.enabled);
        animation.turnedOn = true;
        control.Control(1);
        swing.turnedOn = false;
        Frames(60);
        Assert.True(animator.enabled);
        // Turning the hammers off slows the arm to 0.5 within 60 frames, and Control(1) sets the
        // rotor turning about z.
        Assert.Equal(0.5f, arm.speed, 1);
        Assert.NotEqual(0f, rotor.transform.eulerAngles.z);
        animation.turnedOn = false;
        // CheckStatus applies turnedOn to the animator at once, without waiting for a frame.
        animation.CheckStatus();
        Assert.False(animator.enabled);
        Frames(70);
        control.Control(0);
        swing.turnedOn = true;
        Frames(60);
        // After Control(0) the rotor still turns 60 frames later but has stopped after 90 more,
        // and the arm is back at speed 1.
        float angle = rotor.transform.eulerAngles.z;
        Frames(1);
        Assert.NotEqual(angle, rotor.transform.eulerAngles.z);
        Frames(90);
        angle = rotor.transform.eulerAngles.z;
        Frames(10);
        Assert.Equal(angle, rotor.transform.eulerAngles.z);
        Assert.Equal(1f, arm.speed, 2);
    }
}
