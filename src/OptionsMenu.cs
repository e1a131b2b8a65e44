using UnityEngine;

/// <summary>
/// The options screen the main menu opens; it opens on its first page, with its sub-panels hidden.
/// </summary>
public class OptionsMenu : MonoBehaviour {
    public GameObject[] subOptions;

    public void DisableSubOptions () {
        foreach (GameObject panel in subOptions) {
            panel.SetActive(false);
        }
    }
}
