/*
 * Builds in code the scenes, prefabs, Resources entries and layer rules that Unity would read from
 * scene and project files, for the player loop in Engine. Start resets the engine, registers the
 * three scene builders by name, makes the Storage prefab and a material, sets which layers
 * collide, and then loads the requested scene. Each builder runs when its scene is loaded. It
 * creates plain GameObjects through Make, Block and Zone and wires the game's scripts together by
 * assigning their fields directly. The level scene first calls Rig, which makes every object the
 * player's scripts expect, the player and its respawn prefab, and then lays out the room.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FMODUnity;

/// <summary>
/// The host's part: the scenes, prefabs, Resources assets and layer settings that Unity's scene
/// and project files would hold, built in code. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene table in Start and the loading screen's request both use this name, so they always
    /// agree on it.
    /// </summary>
    public const string Level = "1.Level";

    /// <summary>A new start of the player on the named scene.</summary>
    public static void Start(string scene)
    {
        // Reset has to come first: it clears the Resources table and calls Physics.Reset, so every
        // registration and layer rule below has to follow it.
        Engine.Reset();
        // Engine.LoadScene looks a name up in this table and runs its builder, so a scene must be
        // registered before it is loaded; an unknown name throws KeyNotFoundException from the
        // dictionary.
        Engine.Scenes["0.MainMenu"] = MainMenu;
        Engine.Scenes["0.LoadingScreen"] = LoadingScreen;
        Engine.Scenes[Level] = BuildLevel;
        // Storage and its StoredInteractables child are built like scene objects and then pulled
        // out of the scene by Engine.Prefab, so they exist only as the copy source registered
        // under Prefabs/Storage.
        GameObject storage = new GameObject("Storage");
        storage.AddComponent<StorageScript>();
        Make("StoredInteractables", Vector3.zero, storage.transform);
        // Prefab walks the hierarchy as it stands, so it has to run after the child has been made
        // for the child to be flagged as well.
        Engine.Prefab(storage);
        Resources.Register("Prefabs/Storage", storage);
        // In the loop that follows, player layers 8 to 11 collide with object layer 12, 13 or 14
        // only when the object layer is three higher: 12 pairs with 9, 13 with 10, 14 with 11, and
        // layer 8 ignores all three.
        Resources.Register("Materials/Energies/WrongDimension", new Material("WrongDimension"));
        // Project settings: each dimension's objects collide only with the player in that dimension.
        for (int player = 8; player <= 11; player++)
            for (int objects = 12; objects <= 14; objects++)
                Physics.IgnoreLayerCollision(player, objects, objects - 3 != player);
        // Loading comes last, so the chosen scene's builder already finds Storage, the material
        // and the collision rules in place.
        Engine.LoadScene(scene);
    }

    /// <summary>
    /// Tag and layer are set in the initializer, and SetParent with false keeps localPosition as
    /// given: it is relative to the parent when there is one and a world position when parent is
    /// null.
    /// </summary>
    public static GameObject Make(string name, Vector3 localPosition, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>A solid, rendered block.</summary>
    public static GameObject Block(string name, Vector3 position, Vector3 size, string tag = "Level", int layer = 0, Transform parent = null)
    {
        GameObject go = Make(name, position, parent, tag, layer);
        // The scale carries the size, so the unit box collider and renderer added next take it on;
        // a child block's position and size are in its parent's local space.
        go.transform.localScale = size;
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>A trigger volume, out of the aiming ray's way.</summary>
    public static GameObject Zone(string name, Vector3 position, Vector3 size, string tag = "Untagged")
    {
        // Layer 2 is in none of the aiming masks set in Player, so rays cast with them pass
        // through zones; the trigger flag means nothing stands on a zone either.
        GameObject go = Make(name, position, null, tag, 2);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.transform.localScale = size;
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // The Text sits on its own new object at the parent's origin; a null parent leaves it at
        // the root.
        Text label = Make(name, Vector3.zero, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button UIButton(string name, Transform parent, Action onClick, string text = "")
    {
        GameObject go = Make(name, Vector3.zero, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        // The caption is a separate child object named Text under the button, not a component on
        // the button object.
        Label("Text", go.transform, text);
        return button;
    }

    static AudioController Audio(bool emitters)
    {
        GameObject audio = Make("Audio", Vector3.zero);
        audio.AddComponent<Animator>();
        // Only the level asks for emitters; the menu and loading scenes get the Audio object and
        // its Animator with no emitter children.
        if (emitters)
            foreach (string n in new[] { "BlueDimensionAudio", "RedDimensionAudio", "YellowDimensionAudio", "BlueThrowAudio", "RedThrowAudio", "YellowThrowAudio", "BackgroundTrack", "WalkAudio", "JumpAudio" })
                Make(n, Vector3.zero, audio.transform).AddComponent<StudioEventEmitter>();
        // The AudioController is added last, after any emitter children exist.
        return audio.AddComponent<AudioController>();
    }

    static void MainMenu()
    {
        Audio(false);
        GameObject menu = Make("MainMenu", Vector3.zero);
        menu.AddComponent<Canvas>();
        MenuController controller = menu.AddComponent<MenuController>();
        GameObject quit = Make("QuitMenu", Vector3.zero, menu.transform);
        // QuitMenu has its own Canvas inside the menu. Engine.Click refuses any button under a
        // disabled canvas, so the enabled state of quitMenu decides whether Yes and No can be
        // clicked.
        controller.quitMenu = quit.AddComponent<Canvas>();
        UIButton("Yes", quit.transform, controller.ExitGame);
        UIButton("No", quit.transform, controller.Close);
        // startText and exitText are given the Button components themselves.
        controller.startText = UIButton("Start", menu.transform, controller.StartLevel);
        controller.exitText = UIButton("Exit", menu.transform, controller.ExitPress);
        UIButton("Options", menu.transform, controller.OptionsMenu);

        // The options screen is a separate root object rather than a child of MainMenu, so the
        // menu's canvases do not cover it.
        GameObject options = Make("OptionsMenu", Vector3.zero);
        options.AddComponent<Canvas>();
        GameObject controls = Make("ControlsPanel", Vector3.zero, options.transform);
        options.AddComponent<OptionsMenu>().subOptions = new[] { controls };
        // Controls shows the panel directly through the captured object, not through OptionsMenu.
        UIButton("Controls", options.transform, () => controls.SetActive(true));
        ControlOptions rebinding = controls.AddComponent<ControlOptions>();
        foreach (string n in new[] { "KB_Forward", "KB_Backward", "KB_Left", "KB_Right", "KB_Jump", "KB_Interact", "KB_Throw", "KB_BlueDimension", "KB_RedDimension", "KB_YellowDimension", "KB_CycleHints" })
        {
            // key is declared before its button exists and assigned after. The lambda captures
            // this per-iteration variable, so when clicked it hands ChangeKey that button's own
            // GameObject, and each of the eleven buttons keeps its own key.
            GameObject key = null;
            key = UIButton(n, controls.transform, () => rebinding.ChangeKey(key)).gameObject;
        }
        UIButton("InvertYAxis", controls.transform, rebinding.ToggleInvert);
        UIButton("ResetControls", controls.transform, rebinding.ResetKeyBindings);

        GameObject tutorial = Make("HowToPlay", Vector3.zero);
        tutorial.AddComponent<Image>();
        HowToPlay howToPlay = tutorial.AddComponent<HowToPlay>();
        // Fourteen blank sprites, Tutorial0 through Tutorial13, make the pages that HowToPlay
        // steps through.
        howToPlay.tutoImages = Enumerable.Range(0, 14).Select(i => new Sprite { name = "Tutorial" + i }).ToArray();
        UIButton("NextPage", tutorial.transform, howToPlay.Next);
        UIButton("PreviousPage", tutorial.transform, howToPlay.Previous);
    }

    static void LoadingScreen()
    {
        Audio(false);
        // The label has no parent or canvas, and the level is requested while this scene is still
        // being built, so the screen holds only until that load takes place.
        Label("Loading", null, "Loading...");
        SceneManager.LoadScene(Level);
    }

    /// <summary>
    /// Each call makes a new Material. The chained assignments at the converter and power source
    /// therefore share one instance across several fields.
    /// </summary>
    static Material Plain(string name) { return new Material(name); }

    /// <summary>A sphere of energy as the hands hold it.</summary>
    static GameObject EnergyPrefab(string colour)
    {
        // The root's tag is the colour, e.g. Blue for BlueEnergy, and its overall scale is 0.3.
        GameObject energy = Engine.Prefab(Make(colour + "Energy", Vector3.zero, null, colour));
        energy.transform.localScale = Vector3.one * 0.3f;
        SphereCollider body = energy.AddComponent<SphereCollider>();
        // The body collider starts disabled, with a bounciness of 1.
        body.enabled = false;
        body.material = new PhysicMaterial { bounciness = 1f };
        energy.AddComponent<MeshRenderer>();
        energy.AddComponent<ThrownEnergy>();
        Make("Thrown_Effect", Vector3.zero, energy.transform).SetActive(false);
        Make("Held_Effect", Vector3.zero, energy.transform).AddComponent<ParticleSystem>();
        // Only Red and Yellow get a proximity sphere. Its local scale of 20 under the 0.3 root
        // gives an overall scale of 6, and its renderer and trigger both start off.
        if (colour != "Blue")
        {
            GameObject proximity = Make("ProximityEffect", Vector3.zero, energy.transform, colour);
            proximity.transform.localScale = Vector3.one * 20f;
            proximity.AddComponent<MeshRenderer>().enabled = false;
            SphereCollider zone = proximity.AddComponent<SphereCollider>();
            zone.isTrigger = true;
            zone.enabled = false;
        }
        // Prefab is called again because it only walks the hierarchy as it stands: the children
        // made after the first call stay in the scene until this second pass flags and removes
        // them.
        Engine.Prefab(energy);
        return energy;
    }

    /// <summary>The player: body, camera with aiming and hands.</summary>
    public static GameObject Player(Vector3 position, GameObject[] energies)
    {
        // Player tag on layer 8, the layer that the rules in Start keep from colliding with any of
        // the object layers 12 to 14.
        GameObject player = Make("Player", position, null, "Player", 8);
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.mass = 10f;
        // With rotation frozen, physics can move the 10-mass body but never tip it over.
        body.constraints = RigidbodyConstraints.FreezeRotation;
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<DimensionController>();
        player.AddComponent<EnergyManipulation>();
        player.AddComponent<PlayerController>();
        RigidbodyFirstPersonController controller = player.AddComponent<RigidbodyFirstPersonController>();
        controller.mouseLook.XSensitivity = controller.mouseLook.YSensitivity = 1f;

        // The camera is 0.6 above the player's origin. The aiming object and the hands are its
        // children, so they follow the view.
        GameObject camera = Make("MainCamera", new Vector3(0f, 0.6f, 0f), player.transform, "MainCamera");
        camera.AddComponent<Camera>();
        GameObject aim = Make("AimingScript", Vector3.zero, camera.transform);
        AimingScript aiming = aim.AddComponent<AimingScript>();
        // Each mask adds bits: blueLM is 1 + 256 + 512 + 4096 = 4865 (layers 0, 8, 9, 12), redLM
        // is 9473 (0, 8, 10, 13) and yellowLM is 18689 (0, 8, 11, 14), which matches the layer
        // pairs in Start; realityLM covers 0, 8 and 16.
        aiming.realityLM = 1 << 0 | 1 << 8 | 1 << 16;
        aiming.blueLM = 1 << 0 | 1 << 8 | 1 << 9 | 1 << 12;
        aiming.redLM = 1 << 0 | 1 << 8 | 1 << 10 | 1 << 13;
        aiming.yellowLM = 1 << 0 | 1 << 8 | 1 << 11 | 1 << 14;
        // crosshairTexture starts out as the same 128x128 texture object as
        // crosshairTextureReality, and each dimension has its own named texture.
        aiming.crosshairTexture = aiming.crosshairTextureReality = new Texture2D(128, 128) { name = "CrosshairReality" };
        aiming.crosshairTextureBlue = new Texture2D(128, 128) { name = "CrosshairBlue" };
        aiming.crosshairTextureRed = new Texture2D(128, 128) { name = "CrosshairRed" };
        aiming.crosshairTextureYellow = new Texture2D(128, 128) { name = "CrosshairYellow" };
        aim.AddComponent<AimAssistScript>();
        // The hands sit to the right of, below and ahead of the camera, at (0.3, -0.3, 0.5) in its
        // local space.
        GameObject hands = Make("Hands", new Vector3(0.3f, -0.3f, 0.5f), camera.transform);
        hands.AddComponent<Animator>();
        HandController hand = hands.AddComponent<HandController>();
        // energies must hold at least three prefabs, in blue, red, yellow order; a shorter array
        // throws IndexOutOfRangeException here.
        hand.blueEnergy = energies[0];
        hand.redEnergy = energies[1];
        hand.yellowEnergy = energies[2];
        return player;
    }

    /// <summary>The level's rig: everything the player's scripts look up by name. Returns the prefab a Spawner respawns.</summary>
    public static GameObject Rig(Vector3 start)
    {
        Audio(true);
        Make("LevelStart", Vector3.zero).AddComponent<LevelSettings>();
        GameObject vignettes = Make("DimensionVignettes", Vector3.zero);
        foreach (string colour in new[] { "Blue", "Red", "Yellow" })
        {
            GameObject vignette = Make(colour, Vector3.zero, vignettes.transform);
            vignette.AddComponent<Image>();
            // All three vignettes start inactive.
            vignette.SetActive(false);
        }
        Label("Tooltips", null);
        Label("LevelName", null).gameObject.AddComponent<levelname>();
        // Three hint lines, one each for switching dimensions and handling energy, throwing, and
        // the plate.
        Label("Hint", null).gameObject.AddComponent<HintController>().hintMessages = new[]
        {
            "1, 2 and 3 switch dimension; MOUSE1 takes and places energy.",
            "Hold MOUSE2 to prime energy, release it to throw.",
            "Stand on the plate to open the door."
        };
        GameObject death = Make("DeathCanvas", Vector3.zero);
        // The death canvas starts disabled, and its fade panel starts fully transparent.
        death.AddComponent<Canvas>().enabled = false;
        Make("FadeToBlackPanel", Vector3.zero, death.transform).AddComponent<Image>().color = Color.clear;
        // SpawnPoint ends up exactly at start: with start (0, 1, 0), PlayerStart is at (0, -1, 0)
        // and its child is 2 higher, at (0, 1, 0).
        Make("SpawnPoint", new Vector3(0f, 2f, 0f), Make("PlayerStart", start - new Vector3(0f, 2f, 0f)).transform);

        // The energy prefabs are made once and shared by both players below.
        GameObject[] energies = { EnergyPrefab("Blue"), EnergyPrefab("Red"), EnergyPrefab("Yellow") };
        // This first player stays in the scene as the one being played. The second is built the
        // same way but turned into a prefab for the Spawner to copy, so the live scene holds only
        // one player.
        Player(start, energies);
        return Engine.Prefab(Player(start, energies));
    }

    static GameObject Machine(GameObject machine, string particles)
    {
        // Adds the particle child, Glass and Cable under the given object and returns it, so a
        // Block call can be wrapped inline.
        Make(particles, Vector3.zero, machine.transform).AddComponent<ParticleSystem>();
        Make("Glass", Vector3.zero, machine.transform).AddComponent<MeshRenderer>();
        Make("Cable", Vector3.zero, machine.transform).AddComponent<MeshRenderer>();
        return machine;
    }

    /// <summary>A box to push, pull and stack; boxes of reality sit on the player's reality layer.</summary>
    public static GameObject Box(string name, Vector3 position, int layer = 8)
    {
        // The 1.5 cube sits at y 0.75 in BuildLevel, half its height, so it rests on the floor top
        // at 0.
        GameObject box = Block(name, position, Vector3.one * 1.5f, "MovableBox", layer);
        box.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        box.AddComponent<StudioEventEmitter>();
        box.AddComponent<MovableBoxScript>();
        Make("ImpactSound", Vector3.zero, box.transform).AddComponent<StudioEventEmitter>();
        // The stacking trigger shares the box's layer. At local y 0.55 under the 1.5 scale it sits
        // 0.825 above the centre, just over the top face at 0.75, and covers 0.9 by 0.9 of the
        // box's footprint.
        GameObject top = Make("StackingTrigger", new Vector3(0f, 0.55f, 0f), box.transform, "Untagged", layer);
        top.transform.localScale = new Vector3(0.9f, 0.1f, 0.9f);
        top.AddComponent<BoxCollider>().isTrigger = true;
        // objParent points back at the box that owns this trigger.
        top.AddComponent<StackingScript>().objParent = box.transform;
        return box;
    }

    /// <summary>The one short level: energy, a bridge over a pit, a button, a plate and door, and a lift to the end.</summary>
    static void BuildLevel()
    {
        // The rig comes first, so the Spawner below can be given the player prefab that Rig
        // returns.
        GameObject prefabPlayer = Rig(new Vector3(0f, 1f, 0f));
        Block("LeftWall", new Vector3(-6.5f, -1f, 18f), new Vector3(1f, 15f, 46f));
        Block("RightWall", new Vector3(6.5f, -1f, 18f), new Vector3(1f, 15f, 46f));
        Block("BackWall", new Vector3(0f, -1f, -4.5f), new Vector3(12f, 15f, 1f));
        Block("FrontWall", new Vector3(0f, -1f, 40.5f), new Vector3(12f, 15f, 1f));
        Block("Ceiling", new Vector3(0f, 6.5f, 18f), new Vector3(12f, 1f, 44f));
        // The floor's top is at y 0 from z -4 to 10. The pit runs from z 10 to 14 with its floor
        // top at -8, and FarFloor continues from z 14 to 27.
        Block("Floor", new Vector3(0f, -0.5f, 3f), new Vector3(12f, 1f, 14f));
        Block("PitFloor", new Vector3(0f, -8.5f, 12f), new Vector3(12f, 1f, 4f));
        Block("FarFloor", new Vector3(0f, -0.5f, 20.5f), new Vector3(12f, 1f, 13f));
        // The ledge's top is at y 3, from z 31 to 40; the gap from 27 to 31 is the elevator's
        // shaft.
        Block("Ledge", new Vector3(0f, 1.5f, 35.5f), new Vector3(12f, 3f, 9f));
        // The death zone fills y -7 to -3 over the pit, above the pit floor's top at -8, and
        // respawns the player from the prefab.
        Zone("DeathZone", new Vector3(0f, -5f, 12f), new Vector3(12f, 4f, 4f)).AddComponent<Spawner>().PrefabPlayer = prefabPlayer;

        Box("Box", new Vector3(-3.5f, 0.75f, -1f));
        // Raw blue energy is on layer 12, which collides only with player layer 9 and is included
        // in blueLM.
        Block("BlueEnergy", new Vector3(-2.2f, 1f, 3f), new Vector3(1f, 2f, 1f), "RawEnergy", 12);
        // The bridge spans z 10 to 14 (centre 12, depth 4), exactly the pit, and its top at y 0 is
        // level with both floors.
        GameObject bridge = Block("Bridge", new Vector3(0f, -0.25f, 12f), new Vector3(4f, 0.5f, 4f), "Untagged");
        bridge.AddComponent<EnergyObject>().objectType = "Bridge";
        GameObject converterMachine = Make("ConverterMachine", new Vector3(2.2f, 0f, 8f));
        converterMachine.AddComponent<Animator>();
        Make("Ring", Vector3.zero, Make("Rings", new Vector3(0f, 2.2f, 0f), converterMachine.transform).transform).AddComponent<SkinnedMeshRenderer>();
        // The converter's base rests on the floor: it sits at local y 1 with height 2, under a
        // machine placed at y 0.
        GameObject converter = Machine(Block("Converter", new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f), "Converter", 0, converterMachine.transform), "BlueMachineParticles");
        converter.AddComponent<SkinnedMeshRenderer>();
        EnergyConverter energyConverter = converter.AddComponent<EnergyConverter>();
        energyConverter.controlledObject = bridge;
        // One Off material and one On material are each shared by three fields.
        energyConverter.turnedOff = energyConverter.cableOff = energyConverter.ringsOff = Plain("Off");
        energyConverter.turnedOn = energyConverter.cableOn = energyConverter.ringsOn = Plain("On");

        // The obstacle fills the full 12 width from y 0 to 4 at z 18, so the button at z 16 can be
        // reached in front of it. Its yChange of -4.5 is more than its 4 height.
        GameObject obstacle = Block("Obstacle", new Vector3(0f, 2f, 18f), new Vector3(12f, 4f, 0.5f), "Obstacle");
        obstacle.AddComponent<TimedObstacle>().yChange = -4.5f;
        obstacle.GetComponent<TimedObstacle>().origCountdown = 5f;
        GameObject button = Block("Button", new Vector3(-2f, 1.5f, 16f), Vector3.one * 0.5f, "Button");
        button.AddComponent<Animator>();
        button.AddComponent<ManualTriggerScript2>().controlledObject = obstacle;

        GameObject doors = Make("Doors", new Vector3(0f, 2f, 22f), null, "Door");
        DoorController door = doors.AddComponent<DoorController>();
        door.turnedOn = true;
        // Each door is 6 wide, the left at x -3 and the right at x 3, so together they close off x
        // -6 to 6 at z 22.
        door.door1 = Block("LeftDoor", new Vector3(-3f, 2f, 22f), new Vector3(6f, 4f, 0.5f)).AddComponent<DoorScript>();
        door.door2 = Block("RightDoor", new Vector3(3f, 2f, 22f), new Vector3(6f, 4f, 0.5f)).AddComponent<DoorScript>();
        door.door1.DoorType = door.door2.DoorType = DoorScript.doorType.Sliding;
        door.door1.onPosition = door.door1.transform.position;
        // The off positions move each door by its own width, to x -9 and 9, past the walls' inner
        // faces at ±6.
        door.door1.offPosition = new Vector3(-9f, 2f, 22f);
        door.door2.onPosition = door.door2.transform.position;
        door.door2.offPosition = new Vector3(9f, 2f, 22f);
        // The plate spans z 20.5 to 23.5, across the door line at 22. As a Zone it is on layer 2,
        // outside the aiming masks.
        GameObject plate = Zone("PressurePlate", new Vector3(0f, 0.05f, 22f), new Vector3(4f, 0.1f, 3f));
        plate.AddComponent<MeshRenderer>();
        PressurePlate pressurePlate = plate.AddComponent<PressurePlate>();
        pressurePlate.standIn = true;
        pressurePlate.controlledObject = doors;
        pressurePlate.pressureOff = Color.white;
        pressurePlate.pressureOn = Color.yellow;
        // The checkpoint is at z 25, just past the doors.
        Zone("CheckPoint", new Vector3(0f, 1f, 25f), new Vector3(12f, 2f, 1f)).AddComponent<CheckPoint>();

        // Raw yellow energy is on layer 14, which pairs with player layer 11.
        Block("YellowEnergy", new Vector3(-2.2f, 1f, 26f), new Vector3(1f, 2f, 1f), "RawEnergy", 14);
        GameObject elevator = Block("Elevator", new Vector3(0f, -0.25f, 29f), new Vector3(4f, 0.5f, 4f), "Elevator");
        MachineScript lift = elevator.AddComponent<MachineScript>();
        // The elevator's top rises from y 0 at rest to 3 when powered (centre 2.75 plus half of
        // its 0.5 thickness), level with the ledge top. Its depth of 4 fills the shaft from z 27
        // to 31.
        lift.powerOffPosition = elevator.transform.position;
        lift.powerOnPosition = new Vector3(0f, 2.75f, 29f);
        GameObject source = Machine(Block("PowerSource", new Vector3(2.7f, 1.5f, 29f), new Vector3(1f, 3f, 1f), "PowerSource"), "Sparks");
        Spinaroonie outer = Make("OuterRing", Vector3.zero, source.transform).AddComponent<Spinaroonie>();
        Spinaroonie inner = Make("InnerRing", Vector3.zero, outer.transform).AddComponent<Spinaroonie>();
        // Both rings are flagged powerSource and turn about Y at 180; InnerRing is a child of
        // OuterRing.
        outer.powerSource = inner.powerSource = outer.rotateY = inner.rotateY = true;
        outer.speed = inner.speed = 180f;
        PowerSource powerSource = source.AddComponent<PowerSource>();
        powerSource.controlledObject = elevator;
        powerSource.turnedOff = Plain("Off");
        powerSource.turnedOn = Plain("On");
        // The end zone covers y 3 to 5 over the ledge, whose top is at 3.
        Zone("LevelEnd", new Vector3(0f, 4f, 38f), new Vector3(12f, 2f, 2f)).AddComponent<LevelEnd>();
    }
}
