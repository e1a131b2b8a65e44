/*
 * Shared helpers that step the engine frame by frame with chosen keys held, set input axes, place
 * the player and find components by name. Test parallelization is turned off for the assembly
 * because every test drives the same engine and scene.
 */
using FMODUnity;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the example's host does: frames with keys held, mouse turns, finds by name.</summary>
static class Play
{
    /// <summary>
    /// Found anew on each access, since a respawn replaces the Player object.
    /// </summary>
    public static GameObject Player { get { return GameObject.Find("Player"); } }
    public static EnergyManipulation Energy { get { return Player.GetComponent<EnergyManipulation>(); } }
    public static HandController Hands { get { return GameObject.Find("Hands").GetComponent<HandController>(); } }

    public static void Level() { Scenes.Start(Scenes.Level); }

    public static void Frames(int count, params KeyCode[] keys)
    {
        Input.Hold(keys);
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// One frame with the key held, then one with nothing held, so the next Press starts from
    /// released.
    /// </summary>
    public static void Press(KeyCode key) { Frames(1, key); Frames(1); }

    public static void Look(string axis, float value, params KeyCode[] keys)
    {
        Input.SetAxis(axis, value);
        Frames(1, keys);
    }

    public static void Put(Vector3 position, float facing = 0f)
    {
        Player.transform.position = position;
        Player.transform.rotation = Quaternion.Euler(0f, facing, 0f);
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static bool Playing(string emitter) { return GameObject.Find("Audio").transform.Find(emitter).GetComponent<StudioEventEmitter>().IsPlaying(); }
}
