/*
 * Tutorial slideshow: Update shows tutoImages[index] each frame, starting at 13.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay : MonoBehaviour {

    public Sprite[] tutoImages;
    public int index;

	// Use this for initialization
	void Start () {
        index = 13;
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponent<Image>().sprite = tutoImages[index];
	}


    public void Next()
    {
        index++;
        // Next and Previous wrap around, so stepping past either end cycles through the images.
        if (index >= tutoImages.Length)
            index = 0;
    }

    public void Previous()
    {
        index--;
        if (index < 0)
            index = tutoImages.Length - 1;
    }
}
