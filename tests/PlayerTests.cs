/*
 * Checks the player side of the game: dimension keys and their layer, vignette, light and sound;
 * crosshair and tooltips; walking, jumping and looking; aim assist; hiding while empowered;
 * teleports, the red tunnel and the black hole; death, checkpoints and the level end. Tests load
 * the level, add any extra objects before the first frame so their start-up sees them, and place
 * the player with Put. Results are read from component fields and the player's layer. EnterTunnel
 * builds a three-part tunnel in code so two tests can share the same start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

public class PlayerTests
{
    /// <summary>
    /// True when the child of DimensionVignettes with the given colour name is active.
    /// </summary>
    static bool Vignette(string colour) { return GameObject.Find("DimensionVignettes").transform.Find(colour).gameObject.activeSelf; }

    [Fact]
    public void DimensionKeysSwitchLayerVignetteLightAndSoundAndTheSameKeyGoesBack()
    {
        Level();
        Frames(1);
        // Alpha1 sets layer 9, shows only the blue vignette, raises ambient intensity to 3 and
        // plays the blue sound. Alpha3 goes straight to layer 11. Pressing Alpha3 again returns to
        // layer 8 with ambient back at 0.5.
        Press(KeyCode.Alpha1);
        Assert.Equal(9, Player.layer);
        Assert.True(Vignette("Blue") && !Vignette("Red") && !Vignette("Yellow"));
        Assert.Equal(3f, RenderSettings.ambientIntensity);
        Assert.True(Playing("BlueDimensionAudio"));
        Press(KeyCode.Alpha3);
        Assert.Equal(11, Player.layer);
        Assert.True(Vignette("Yellow") && !Vignette("Blue"));
        Press(KeyCode.Alpha3);
        Assert.Equal(8, Player.layer);
        Assert.False(Vignette("Yellow"));
        Assert.Equal(0.5f, RenderSettings.ambientIntensity);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AWithheldDimensionOrOneOtherThanTheHeldColourIsRefused()
    {
        Level();
        // The red flag is cleared before the first frame so start-up reads it; Alpha2 then leaves
        // the layer at 8.
        Get<LevelSettings>("LevelStart").redDimensionAvailable = false;
        Frames(1);
        Press(KeyCode.Alpha2);
        Assert.Equal(8, Player.layer);
        // With blue energy held, Alpha3 is refused, and only Alpha1 reaches layer 9.
        Hands.GrabThrownEnergy("Blue");
        Press(KeyCode.Alpha3);
        Assert.Equal(8, Player.layer);
        Press(KeyCode.Alpha1);
        Assert.Equal(9, Player.layer);
    }

    [Fact]
    public void ColorCorrectionTakesTheDimensionInsteadOfTheLight()
    {
        Level();
        // With colorCorrection set, the red key enables the curves on EnergyCamera and sets their
        // dimension to Red. The ambient intensity of 7 set here is left unchanged.
        ColorCorrectionCurves curves = Scenes.Make("EnergyCamera", Vector3.zero).AddComponent<ColorCorrectionCurves>();
        curves.enabled = false;
        Player.GetComponent<DimensionController>().colorCorrection = true;
        RenderSettings.ambientIntensity = 7f;
        Frames(1);
        Press(KeyCode.Alpha2);
        Assert.True(curves.enabled);
        Assert.Equal(ColorCorrectionCurves.Dimension.Red, curves.currentDimension);
        Assert.Equal(7f, RenderSettings.ambientIntensity);
    }

    [Fact]
    public void CrosshairFollowsTheLayerAndTooltipsFollowTheAim()
    {
        Level();
        Frames(1);
        Assert.Equal("CrosshairReality", GUI.lastTexture.name);
        // The 32 by 32 crosshair with its corner at 944, 524 is centred on 960, 540.
        Assert.Equal(new[] { 944f, 524f, 32f, 32f }, new[] { GUI.lastPosition.x, GUI.lastPosition.y, GUI.lastPosition.width, GUI.lastPosition.height });
        Put(new Vector3(0f, 1f, 3f));
        Press(KeyCode.Alpha1);
        Assert.Equal("CrosshairBlue", GUI.lastTexture.name);
        // Mouse X of -90 turns to the heading the interact tests use at z 3 and shows the collect
        // tooltip; turning back clears it.
        Look("Mouse X", -90f);
        Assert.Equal("Press MOUSE1 to collect energy.", Get<Text>("Tooltips").text);
        Look("Mouse X", 90f);
        Assert.Equal("", Get<Text>("Tooltips").text);
        Put(new Vector3(0f, 1f, 8f), 90f);
        Frames(1);
        Assert.Equal("You need BLUE energy to interact with this machine.", Get<Text>("Tooltips").text);
        // With the ceiling gone, looking up by 80 must raise no exception.
        GameObject.Find("Ceiling").SetActive(false);
        Look("Mouse Y", 80f);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void KeysWalkAndJumpTheMouseTurnsAndTheSoundsPlay()
    {
        Level();
        Frames(1);
        Frames(15, KeyCode.W);
        // Fifteen frames of W walk exactly 1 unit, and two idle frames stop the walk sound.
        Assert.Equal(1f, Player.transform.position.z, 2);
        Assert.True(Playing("WalkAudio"));
        Frames(2);
        Assert.False(Playing("WalkAudio"));
        Frames(1, KeyCode.Space);
        Frames(10);
        Assert.True(Player.transform.position.y > 1.5f);
        Assert.True(Playing("JumpAudio"));
        Look("Mouse X", 90f);
        // Mouse X turns the body, while Mouse Y pitches only the camera: 30 reads as a local x
        // angle of 330, that is 30 upward.
        Assert.Equal(90f, Player.transform.eulerAngles.y, 1);
        Look("Mouse Y", 30f);
        Assert.Equal(330f, Camera.main.transform.localEulerAngles.x, 1);
        // With invert on, positive Mouse Y pitches down: 30 brings 330 back to 0, and 200 more
        // ends at 90 rather than 200.
        Get<StorageScript>("Storage").ToggleInvert(true);
        Look("Mouse Y", 30f);
        Look("Mouse Y", 200f);
        Assert.Equal(90f, Camera.main.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void ThePushLocksTheViewAimAssistLowersControllerSensitivityAndTargetsFaceThePlayer()
    {
        Level();
        Transform target = Scenes.Make("AssistTarget", new Vector3(5f, 1f, 0f)).AddComponent<AssistTarget>().transform;
        Frames(1);
        MouseLook look = Player.GetComponent<RigidbodyFirstPersonController>().mouseLook;
        // The left trigger drops controller X sensitivity to 0.1. A joystick turn then reads 2 and
        // turns the body only to yaw 1.
        Look("LeftTrigger", 1f);
        Assert.Equal(0.1f, look.controllerXSensitivity);
        Look("Joystick X", 10f);
        Assert.Equal(2f, look.controllerXSensitivity);
        Assert.Equal(1f, Player.transform.eulerAngles.y, 1);
        // The target at x 5 turns to yaw 270, facing minus x toward the player at the origin.
        Assert.Equal(270f, target.eulerAngles.y, 1);
        Get<AimingScript>("AimingScript").lockCamera = true;
        Look("Mouse X", 90f);
        Assert.Equal(1f, Player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TheYellowDimensionEmpowersAndHidesHollowObjects()
    {
        Level();
        // Yellow sets empowered and disables the crate's child renderer tagged HideWhileEmpowered;
        // leaving yellow enables it again.
        Player.AddComponent<HideWhileEmpowered>();
        GameObject crate = Scenes.Block("Crate", new Vector3(3f, 0.5f, 0f), Vector3.one);
        crate.AddComponent<Rigidbody>();
        MeshRenderer hollow = Scenes.Make("Hollow", Vector3.zero, crate.transform, "HideWhileEmpowered").AddComponent<MeshRenderer>();
        Frames(1);
        Press(KeyCode.Alpha3);
        Assert.True(Player.GetComponent<PlayerController>().empowered);
        Assert.False(hollow.enabled);
        Press(KeyCode.Alpha3);
        Assert.False(Player.GetComponent<PlayerController>().empowered);
        Assert.True(hollow.enabled);
    }

    [Fact]
    public void TeleportSendsThePlayerOutAtTheExitFacingItsWayStill()
    {
        Level();
        GameObject portal = Scenes.Zone("Teleport", new Vector3(0f, 1f, 2f), Vector3.one);
        GameObject exit = Scenes.Make("PortalExit", Vector3.zero);
        // The exit's world pose is set before parenting. Assigning transform.parent keeps world
        // position and rotation, so the exit stays at (3, 1, -2) facing 90.
        exit.transform.position = new Vector3(3f, 1f, -2f);
        exit.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        exit.transform.parent = portal.transform;
        portal.AddComponent<TeleportScript>();
        Frames(1);
        Frames(15, KeyCode.W);
        Frames(1);
        // Walking into the portal zone leaves the player at the exit with its heading and zero
        // velocity.
        Assert.Equal(new Vector3(3f, 1f, -2f), Player.transform.position);
        Assert.Equal(90f, Player.transform.eulerAngles.y, 1);
        Assert.Equal(0f, Player.GetComponent<Rigidbody>().velocity.magnitude);
    }

    /// <summary>Portals A and B with the middle piece between; the player, in red, steps into A.</summary>
    static RedTunnel[] EnterTunnel()
    {
        Level();
        RedTunnel[] parts = new RedTunnel[3];
        string[] names = { "PortalA", "PortalB", "TunnelCollider" };
        for (int i = 0; i < 3; i++)
        {
            // Part 0 sits at x -3, part 1 at x 3 and the middle at x 0, all at z -2.
            GameObject part = Scenes.Zone(names[i], new Vector3(i == 2 ? 0f : i == 0 ? -3f : 3f, 1f, -2f), Vector3.one);
            // The middle piece trades its box for a trigger capsule. Object.Destroy is deferred
            // until later in the frame, so both colliders exist briefly.
            if (i == 2) { Object.Destroy(part.GetComponent<BoxCollider>()); part.AddComponent<CapsuleCollider>().isTrigger = true; }
            parts[i] = part.AddComponent<RedTunnel>();
        }
        // Every part knows the middle object, each portal targets the other, and the middle piece
        // lists both portals.
        foreach (RedTunnel part in parts) part.MidTunnel = parts[2].gameObject;
        parts[0].target = parts[1].transform;
        parts[1].target = parts[0].transform;
        parts[2].portals = new[] { parts[0].transform, parts[1].transform };
        Frames(1);
        Press(KeyCode.Alpha2);
        Put(new Vector3(-3f, 1f, -2f));
        return parts;
    }

    [Fact]
    public void TheRedTunnelCarriesThePlayerToTheFarPortal()
    {
        RedTunnel[] tunnel = EnterTunnel();
        Frames(2);
        RigidbodyFirstPersonController controller = Player.GetComponent<RigidbodyFirstPersonController>();
        Assert.True(controller.TunnelActive && Player.GetComponent<PlayerController>().TunnelActive);
        // While travelling, both tunnel flags are set and the stick-to-ground distance is 0. After
        // 40 more frames the trip is over, the distance is back to 5 and the player is past x 2,
        // near portal B.
        Assert.Equal(0f, controller.advancedSettings.stickToGroundHelperDistance);
        Frames(40);
        Assert.False(controller.TunnelActive || Player.GetComponent<PlayerController>().TunnelActive);
        Assert.Equal(5f, controller.advancedSettings.stickToGroundHelperDistance);
        Assert.True(Player.transform.position.x > 2f);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void LeavingTheRedDimensionOnTheWayEndsTheTripAndResetsTheTunnel()
    {
        RedTunnel[] tunnel = EnterTunnel();
        Frames(10);
        Assert.True(tunnel[1].TunnelStarted);
        // Pressing red again mid-trip returns to reality. The player stops in place, and portal B,
        // the middle piece and its capsule are enabled again.
        Press(KeyCode.Alpha2);
        float stopped = Player.transform.position.x;
        Frames(10);
        Assert.False(Player.GetComponent<PlayerController>().TunnelActive);
        Assert.Equal(stopped, Player.transform.position.x);
        Assert.False(tunnel[1].TunnelStarted);
        Assert.True(tunnel[1].StartEnabled && tunnel[2].MidEnabled && tunnel[2].GetComponent<CapsuleCollider>().enabled);
    }

    [Fact]
    public void TheBlackHolePullsRedBodiesAndFlagsThePlayer()
    {
        Level();
        GameObject hole = Scenes.Make("BlackHole", new Vector3(3f, 1f, 0f));
        RedBlackHole pull = hole.AddComponent<RedBlackHole>();
        pull.BH_Radius = 5f;
        pull.BH_Force = 500f;
        Frames(30);
        // In reality the hole leaves the player at x 0 for 30 frames. After switching to red the
        // controller is flagged as pulled and the player moves toward x 3.
        Assert.Equal(0f, Player.transform.position.x, 3);
        Press(KeyCode.Alpha2);
        Frames(1);
        Assert.True(Player.GetComponent<RigidbodyFirstPersonController>().blackHolePulling);
        Frames(30);
        Assert.True(Player.transform.position.x > 0.3f);
    }

    [Fact]
    public void FallingIntoThePitKillsThePlayerWhoRespawnsAtTheSpawnPointInReality()
    {
        Level();
        Frames(1);
        GameObject first = Player;
        // At z 12 the bridge is not yet shown. In blue the player falls and is dead within 50
        // frames, with the death canvas up and the fade panel darkening.
        Put(new Vector3(0f, 1f, 12f));
        Press(KeyCode.Alpha1);
        Frames(50);
        Assert.False(first.GetComponent<PlayerController>().alive);
        Assert.True(Get<Canvas>("DeathCanvas").enabled);
        Assert.True(Get<Image>("FadeToBlackPanel").color.a > 0f);
        Frames(70);
        // After 70 more frames the old Player is destroyed and a new one stands at the spawn point
        // on layer 8, able to walk. The death canvas is hidden after a further 135 frames.
        Assert.False(first);
        Assert.Equal(new Vector3(0f, 1f, 0f), Player.transform.position);
        Assert.Equal(8, Player.layer);
        Frames(15, KeyCode.W);
        Assert.True(Player.transform.position.z > 0.9f);
        Frames(120);
        Assert.False(Get<Canvas>("DeathCanvas").enabled);
    }

    [Fact]
    public void ACheckPointMovesTheSpawnKillPlayer2RespawnsAtOnceAndNewDeathReloads()
    {
        Level();
        Frames(1);
        Put(new Vector3(0f, 1f, 25f));
        Frames(2);
        // Two frames at z 25 move the spawn point there.
        Assert.Equal(new Vector3(0f, 1f, 25f), GameObject.Find("SpawnPoint").transform.position);
        GameObject first = Player;
        Put(new Vector3(0f, 1f, 20f));
        // KillPlayer2 respawns within one frame at the checkpoint, while NewDeath puts the player
        // back at the level start.
        Get<Spawner>("DeathZone").KillPlayer2();
        Frames(1);
        Assert.False(first);
        Assert.Equal(new Vector3(0f, 1f, 25f), Player.transform.position);
        Get<Spawner>("DeathZone").NewDeath();
        Frames(1);
        Assert.Equal(new Vector3(0f, 1f, 0f), Player.transform.position);
    }

    [Fact]
    public void TheLevelEndDropsStoredInteractablesAndLoadsTheLoadingScreen()
    {
        Level();
        Frames(1);
        GameObject storage = GameObject.Find("Storage");
        Assert.NotNull(storage.transform.Find("StoredInteractables"));
        // Reaching (0, 4, 38) removes StoredInteractables from Storage and loads the loading
        // screen, then the level one frame later, with the same Storage object kept.
        Put(new Vector3(0f, 4f, 38f));
        Frames(1);
        Assert.Null(storage.transform.Find("StoredInteractables"));
        Assert.Equal("0.LoadingScreen", Engine.ActiveScene);
        Frames(1);
        Assert.Equal(Scenes.Level, Engine.ActiveScene);
        Assert.Same(storage, GameObject.Find("Storage"));
    }
}
