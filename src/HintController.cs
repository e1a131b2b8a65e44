/*
 * Each frame, shows one entry of hintMessages in this object's UI Text, and steps to the next when
 * the KB_CycleHints key from Storage is pressed.
 */
using UnityEngine;

public class HintController : MonoBehaviour {
    private int index = 0;
    public string[] hintMessages;
    private StorageScript storage;

    // Use this for initialization
    void Start()
    {
        storage = GameObject.Find("Storage").GetComponent<StorageScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(storage.keyBindings["KB_CycleHints"]))
            CycleHints();

        gameObject.GetComponent<UnityEngine.UI.Text>().text = hintMessages[index];
    }

    void CycleHints()
    {
        index+=1;

        // With three hints, index runs 0, 1, 2, then wraps to 0.
        if (index >= hintMessages.Length)
            index = 0;
    }
}
