/*
 * Drives the key-binding options screen. Start copies storage.keyBindings and invertY into the
 * "Text" label of each named button. reservedKeys mirrors those labels for duplicate checks.
 * ChangeKey highlights a button. OnGUI then takes the next key or mouse press and writes it to
 * storage.keyBindings under the button's GameObject name. That name must match a dictionary key.
 * ToggleInvert and ResetKeyBindings also write through to the shared Storage object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ControlOptions : MonoBehaviour {
    Text invertYAxis;
    Text kb_forward;
    Text kb_backward;
    Text kb_left;
    Text kb_right;
    Text kb_jump;
    Text kb_interact;
    Text kb_throw;
    Text kb_blueDimension;
    Text kb_redDimension;
    Text kb_yellowDimension;
    Text kb_cycleHints;
    /// <summary>
    /// Holds label texts (KeyCode names), not KeyCode values, and is only correct after
    /// RefreshReservedKeys runs following a label change.
    /// </summary>
    public List<string> reservedKeys = new List<string>();

    /// <summary>
    /// The button currently waiting for a new binding; null when no rebind is in progress.
    /// </summary>
    GameObject currentKey;
    Color normalColor = new Color(255, 255, 255, 255);
    Color selectedColor = new Color(255, 255, 0, 255);

    StorageScript storage;

    bool invertY;

	// Use this for initialization
	void Start () {
        // Assumes the Storage object created by AudioController.Awake already exists in the scene.
        storage = GameObject.Find("Storage").GetComponent<StorageScript>();
        invertY = storage.invertY;
        invertYAxis = GameObject.Find("InvertYAxis").transform.Find("Text").GetComponent<Text>();
        kb_forward = GameObject.Find("KB_Forward").transform.Find("Text").GetComponent<Text>();
        kb_backward = GameObject.Find("KB_Backward").transform.Find("Text").GetComponent<Text>();
        kb_left = GameObject.Find("KB_Left").transform.Find("Text").GetComponent<Text>();
        kb_right = GameObject.Find("KB_Right").transform.Find("Text").GetComponent<Text>();
        kb_jump = GameObject.Find("KB_Jump").transform.Find("Text").GetComponent<Text>();
        kb_interact = GameObject.Find("KB_Interact").transform.Find("Text").GetComponent<Text>();
        kb_throw = GameObject.Find("KB_Throw").transform.Find("Text").GetComponent<Text>();
        kb_blueDimension = GameObject.Find("KB_BlueDimension").transform.Find("Text").GetComponent<Text>();
        kb_redDimension = GameObject.Find("KB_RedDimension").transform.Find("Text").GetComponent<Text>();
        kb_yellowDimension = GameObject.Find("KB_YellowDimension").transform.Find("Text").GetComponent<Text>();
        kb_cycleHints = GameObject.Find("KB_CycleHints").transform.Find("Text").GetComponent<Text>();

        kb_forward.text = storage.keyBindings["KB_Forward"].ToString();
        kb_backward.text = storage.keyBindings["KB_Backward"].ToString();
        kb_left.text = storage.keyBindings["KB_Left"].ToString();
        kb_right.text = storage.keyBindings["KB_Right"].ToString();
        kb_jump.text = storage.keyBindings["KB_Jump"].ToString();
        kb_interact.text = storage.keyBindings["KB_Interact"].ToString();
        kb_throw.text = storage.keyBindings["KB_Throw"].ToString();
        kb_blueDimension.text = storage.keyBindings["KB_BlueDimension"].ToString();
        kb_redDimension.text = storage.keyBindings["KB_RedDimension"].ToString();
        kb_yellowDimension.text = storage.keyBindings["KB_YellowDimension"].ToString();
        kb_cycleHints.text = storage.keyBindings["KB_CycleHints"].ToString();

        if (invertY)
        {
            invertYAxis.text = "YES";
        }
        else
        {
            invertYAxis.text = "NO";
        }

        RefreshReservedKeys();
    }

    /// <summary>
    /// Rebuilds the list from the eleven labels. Any code that changes a label must call it, or
    /// CheckForAvailability compares against stale names.
    /// </summary>
    private void RefreshReservedKeys()
    {
        reservedKeys.Clear();
        reservedKeys.Add(kb_forward.text);
        reservedKeys.Add(kb_backward.text);
        reservedKeys.Add(kb_left.text);
        reservedKeys.Add(kb_right.text);
        reservedKeys.Add(kb_jump.text);
        reservedKeys.Add(kb_interact.text);
        reservedKeys.Add(kb_throw.text);
        reservedKeys.Add(kb_blueDimension.text);
        reservedKeys.Add(kb_redDimension.text);
        reservedKeys.Add(kb_yellowDimension.text);
        reservedKeys.Add(kb_cycleHints.text);
    }

    void OnGUI()
    {
        if (currentKey != null)
        {
            Event current = Event.current;
            print(current);
            if (current.isKey)
            {
                // A key is accepted if no label uses it, or if it is this button's own current
                // key. Example: Forward is W and Jump is Space. Selecting Jump and pressing W is
                // rejected, because W is reserved, and the selection ends unchanged. Pressing
                // Space is accepted, because it matches Jump's own label.
                if (CheckForAvailability(current.keyCode.ToString()) || currentKey.transform.Find("Text").GetComponent<Text>().text == current.keyCode.ToString())
                {
                    // currentKey.name doubles as the dictionary key, such as "KB_Jump".
                    storage.keyBindings[currentKey.name] = current.keyCode;
                    currentKey.transform.Find("Text").GetComponent<Text>().text = current.keyCode.ToString();
                    currentKey.GetComponent<Image>().color = normalColor;
                    currentKey = null;
                    RefreshReservedKeys();
                }
                else
                {
                    currentKey.transform.Find("Text").GetComponent<Text>().text = currentKey.transform.Find("Text").GetComponent<Text>().text;
                    currentKey.GetComponent<Image>().color = normalColor;
                    currentKey = null;
                }
            }
            // A mouse press always ends the selection. An unavailable or other button leaves the
            // binding unchanged.
            if (current.type == EventType.MouseDown)
            {
                switch (current.button)
                {
                    case 0: //Left Mouse Button
                        if (CheckForAvailability(KeyCode.Mouse0.ToString()))
                        {
                            storage.keyBindings[currentKey.name] = KeyCode.Mouse0;
                            currentKey.transform.Find("Text").GetComponent<Text>().text = "Mouse0";
                        }
                        break;
                    case 1: //Right Mouse Button
                        if (CheckForAvailability(KeyCode.Mouse1.ToString()))
                        {
                            storage.keyBindings[currentKey.name] = KeyCode.Mouse1;
                            currentKey.transform.Find("Text").GetComponent<Text>().text = "Mouse1";
                        }
                        break;
                    default:
                        break;
                }
                RefreshReservedKeys();
                currentKey.GetComponent<Image>().color = normalColor;
                currentKey = null;
            }
        }
    }

    /// <summary>
    /// Starts a rebind. The next key or mouse event seen in OnGUI finishes it.
    /// </summary>
    public void ChangeKey(GameObject clicked)
    {
        currentKey = clicked;
        currentKey.GetComponent<Image>().color = selectedColor;
    }

    public void ToggleInvert()
    {
        // Decides from the label text rather than the invertY field, which this method leaves as
        // it was.
        if (invertYAxis.text == "NO")
        {
            storage.ToggleInvert(true);
            invertYAxis.text = "YES";
        }
        else
        {
            storage.ToggleInvert(false);
            invertYAxis.text = "NO";
        }
    }

    /// <summary>
    /// Plain string match against reservedKeys, so it depends on labels holding KeyCode.ToString()
    /// names.
    /// </summary>
    public bool CheckForAvailability(string key)
    {
        foreach (string s in reservedKeys)
        {
            if (key == s)
                return false;
        }
        return true;
    }

    public void ResetKeyBindings()
    {
        // Storage restores its defaults first, so the labels and reservedKeys below are rebuilt
        // from the new values.
        storage.DefaultKeyBindings();
        kb_forward.text = storage.keyBindings["KB_Forward"].ToString();
        kb_backward.text = storage.keyBindings["KB_Backward"].ToString();
        kb_left.text = storage.keyBindings["KB_Left"].ToString();
        kb_right.text = storage.keyBindings["KB_Right"].ToString();
        kb_jump.text = storage.keyBindings["KB_Jump"].ToString();
        kb_interact.text = storage.keyBindings["KB_Interact"].ToString();
        kb_throw.text = storage.keyBindings["KB_Throw"].ToString();
        kb_blueDimension.text = storage.keyBindings["KB_BlueDimension"].ToString();
        kb_redDimension.text = storage.keyBindings["KB_RedDimension"].ToString();
        kb_yellowDimension.text = storage.keyBindings["KB_YellowDimension"].ToString();
        kb_cycleHints.text = storage.keyBindings["KB_CycleHints"].ToString();
        invertY = storage.invertY;
        if (invertY)
        {
            invertYAxis.text = "YES";
        }
        else
        {
            invertYAxis.text = "NO";
        }
        RefreshReservedKeys();
    }
}
