using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Settings and key bindings every scene reads from the object named Storage. It lives on across
/// scene loads, so a binding changed in the main menu is the one the level uses.
/// </summary>
public class StorageScript : MonoBehaviour {
    public Dictionary<string, KeyCode> keyBindings = new Dictionary<string, KeyCode>();
    public bool invertY;
    [Range(0, 100)]
    public float masterVolume = 100;
    [Range(0, 100)]
    public float effectsVolume = 100;

    // Awake runs before any other script's Start, so the bindings are there when they are read.
    void Awake () {
        DontDestroyOnLoad(gameObject);
        DefaultKeyBindings();
    }

    public void DefaultKeyBindings () {
        keyBindings["KB_Forward"] = KeyCode.W;
        keyBindings["KB_Backward"] = KeyCode.S;
        keyBindings["KB_Left"] = KeyCode.A;
        keyBindings["KB_Right"] = KeyCode.D;
        keyBindings["KB_Jump"] = KeyCode.Space;
        keyBindings["KB_Interact"] = KeyCode.Mouse0;
        keyBindings["KB_Throw"] = KeyCode.Mouse1;
        keyBindings["KB_BlueDimension"] = KeyCode.Alpha1;
        keyBindings["KB_RedDimension"] = KeyCode.Alpha2;
        keyBindings["KB_YellowDimension"] = KeyCode.Alpha3;
        keyBindings["KB_CycleHints"] = KeyCode.H;
        invertY = false;
    }

    public void ToggleInvert (bool status) {
        invertY = status;
    }
}
