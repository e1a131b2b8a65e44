/*
 * Runs the main menu. Start hides the options and quit canvases and frees the cursor. ExitPress
 * shows the quit confirmation and disables the start and exit buttons, and Close reverses that.
 * StartLevel loads "0.LoadingScreen", one of the two scenes where AudioController skips its
 * emitter setup. OptionsMenu shows the options canvas with its sub-options disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour {
	public Canvas quitMenu;
	public Button startText;
	public Button exitText;
    Canvas optionsMenu;

	// Use this for initialization
	void Start ()
	{
        optionsMenu = GameObject.Find("OptionsMenu").GetComponent<Canvas>();
        optionsMenu.enabled = false;
		quitMenu = quitMenu.GetComponent<Canvas>();
		startText = startText.GetComponent<Button> ();
		exitText = exitText.GetComponent<Button> ();
		quitMenu.enabled = false;
        // Unlocks and shows the cursor, which menu buttons need for clicks.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

	}
	
	public void ExitPress()
	{
		quitMenu.enabled = true;
		startText.enabled = false;
		exitText.enabled = false;
	}

	public void Close()
	{
		quitMenu.enabled = false;
		startText.enabled = true;
		exitText.enabled= true;
	}

	public void StartLevel()
	{
		SceneManager.LoadScene("0.LoadingScreen");
	}
	
	public void ExitGame()
	{
		Application.Quit();
	}


    public void OptionsMenu()
    {
        optionsMenu.enabled = true;
        GameObject.Find("OptionsMenu").GetComponent<OptionsMenu>().DisableSubOptions();
    }
}
