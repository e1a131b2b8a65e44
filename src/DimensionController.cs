using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Switches the player's layer, vignettes and lighting between reality and the three colored
/// dimensions from the level settings.
/// </summary>
public class DimensionController : MonoBehaviour
{
    Color realityColor = Color.white;
    Color blueColor = Color.blue;
    Color redColor = Color.red;
    Color yellowColor = Color.yellow;

    bool blueToggle;
    bool redToggle;
    bool yellowToggle;

    float blueIntensity;
    float redIntensity;
    float yellowIntensity;
    float realityIntensity;

    bool blueDimensionAvailable;
    bool redDimensionAvailable;
    bool yellowDimensionAvailable;

    bool childSafety;

    public bool colorCorrection;
    StorageScript storage;

    void Start()
    {
        SetupPlayer();
    }

    public void SetupPlayer()
    {
        //Gets a reference to the master storage for keybindings
        storage = GameObject.Find("Storage").GetComponent<StorageScript>();

        blueDimensionAvailable = GameObject.Find("LevelStart").GetComponent<LevelSettings>().blueDimensionAvailable;
        redDimensionAvailable = GameObject.Find("LevelStart").GetComponent<LevelSettings>().redDimensionAvailable;
        yellowDimensionAvailable = GameObject.Find("LevelStart").GetComponent<LevelSettings>().yellowDimensionAvailable;

        childSafety = GameObject.Find("LevelStart").GetComponent<LevelSettings>().childSafety;

        blueIntensity = GameObject.Find("LevelStart").GetComponent<LevelSettings>().blueIntensity;
        redIntensity = GameObject.Find("LevelStart").GetComponent<LevelSettings>().redIntensity;
        yellowIntensity = GameObject.Find("LevelStart").GetComponent<LevelSettings>().yellowIntensity;
        realityIntensity = GameObject.Find("LevelStart").GetComponent<LevelSettings>().realityIntensity;

        realityColor = GameObject.Find("LevelStart").GetComponent<LevelSettings>().realityColor;
        blueColor = GameObject.Find("LevelStart").GetComponent<LevelSettings>().blueColor;
        redColor = GameObject.Find("LevelStart").GetComponent<LevelSettings>().redColor;
        yellowColor = GameObject.Find("LevelStart").GetComponent<LevelSettings>().yellowColor;

        //Sets the initial dimension to reality
        RealityDimension();
    }

    void Update()
    {
        if(Time.timeScale == 1.0f)
        {
            //Blue dimension activation on key press. Resets back to normal on second press.
            if (Input.GetKeyDown(storage.keyBindings["KB_BlueDimension"]) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                if (CheckAllowance("Blue"))
                {
                    // Resets to reality first, so a second press of the active color's key only
                    // clears its toggle and leaves reality on.
                    RealityDimension();
                    if (blueDimensionAvailable)
                    {
                        if (!blueToggle)
                            BlueDimension();
                        else
                            blueToggle = false;
                    }
                    else
                        blueToggle = redToggle = yellowToggle = false;
                }
            }

            //Red dimension activation on key press. Resets back to normal on second press.
            if (Input.GetKeyDown(storage.keyBindings["KB_RedDimension"]) || Input.GetKeyDown(KeyCode.JoystickButton1))
            {
                if (CheckAllowance("Red"))
                {
                    RealityDimension();
                    if (redDimensionAvailable)
                    {
                        if (!redToggle)
                            RedDimension();
                        else
                            redToggle = false;
                    }
                    else
                        blueToggle = redToggle = yellowToggle = false;
                }
            }

            //Yellow dimension activation on key press. Resets back to normal on second press.
            if (Input.GetKeyDown(storage.keyBindings["KB_YellowDimension"]) || Input.GetKeyDown(KeyCode.JoystickButton3))
            {
                if (CheckAllowance("Yellow"))
                {
                    RealityDimension();
                    if (yellowDimensionAvailable)
                    {
                        if (!yellowToggle)
                            YellowDimension();
                        else
                            yellowToggle = false;
                    }
                    else
                        blueToggle = redToggle = yellowToggle = false;
                }
            }
        }
    }

    /*==================================
               Dimension Switching 
    ==================================*/

    //Reality
    public void RealityDimension()
    {
        // The layer this component sits on sets the dimension that AimingScript reads from
        // "Player".
        gameObject.layer = 8;

        GameObject.Find("DimensionVignettes").transform.FindChild("Blue").gameObject.SetActive(false);
        GameObject.Find("DimensionVignettes").transform.FindChild("Red").gameObject.SetActive(false);
        GameObject.Find("DimensionVignettes").transform.FindChild("Yellow").gameObject.SetActive(false);

        //Basic implementation of changing the scene's light's intensity and color to create the feeling of a dimensional change
        if(!this.colorCorrection)
        {
            RenderSettings.ambientLight = Color.white;
            RenderSettings.ambientIntensity = realityIntensity;
        }
        else
        {
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().enabled = true;
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().currentDimension = ColorCorrectionCurves.Dimension.Reality;
        }
    }

    //Blue
    void BlueDimension()
    {
        blueToggle = true;
        redToggle = false;
        yellowToggle = false;
        gameObject.layer = 9;

        GameObject.Find("DimensionVignettes").transform.FindChild("Blue").gameObject.SetActive(true);
        GameObject.Find("DimensionVignettes").transform.FindChild("Red").gameObject.SetActive(false);
        GameObject.Find("DimensionVignettes").transform.FindChild("Yellow").gameObject.SetActive(false);

        //Basic implementation of changing the scene's light's intensity and color to create the feeling of a dimensional change
        if(!this.colorCorrection)
        {
            RenderSettings.ambientLight = blueColor;
            RenderSettings.ambientIntensity = blueIntensity;
        }
        else
        {
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().enabled = true;
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().currentDimension = ColorCorrectionCurves.Dimension.Blue;
        }
        

        //Dimension activation sound
        GameObject.Find("Audio").GetComponent<AudioController>().Play("blueActivate");
    }

    //Red
    void RedDimension()
    {
        redToggle = true;
        blueToggle = false;
        yellowToggle = false;
        gameObject.layer = 10;

        GameObject.Find("DimensionVignettes").transform.FindChild("Blue").gameObject.SetActive(false);
        GameObject.Find("DimensionVignettes").transform.FindChild("Red").gameObject.SetActive(true);
        GameObject.Find("DimensionVignettes").transform.FindChild("Yellow").gameObject.SetActive(false);

        //Basic implementation of changing the scene's light's intensity and color to create the feeling of a dimensional change
        if(!this.colorCorrection)
        {
            RenderSettings.ambientLight = redColor;
            RenderSettings.ambientIntensity = redIntensity;
        }
        else
        {
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().enabled = true;
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().currentDimension = ColorCorrectionCurves.Dimension.Red;
        }

        //Dimension activation sound
        GameObject.Find("Audio").GetComponent<AudioController>().Play("redActivate");
    }

    //Yellow
    void YellowDimension()
    {
        yellowToggle = true;
        redToggle = false;
        blueToggle = false;
        gameObject.layer = 11;

        GameObject.Find("DimensionVignettes").transform.FindChild("Blue").gameObject.SetActive(false);
        GameObject.Find("DimensionVignettes").transform.FindChild("Red").gameObject.SetActive(false);
        GameObject.Find("DimensionVignettes").transform.FindChild("Yellow").gameObject.SetActive(true);

        //Basic implementation of changing the scene's light's intensity and color to create the feeling of a dimensional change
        if(!this.colorCorrection)
        {
            RenderSettings.ambientLight = yellowColor;
            RenderSettings.ambientIntensity = yellowIntensity;
        }
        else
        {
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().enabled = true;
            GameObject.Find("EnergyCamera").GetComponent<ColorCorrectionCurves>().currentDimension = ColorCorrectionCurves.Dimension.Yellow;
        }
        

        //Dimension activation sound
        GameObject.Find("Audio").GetComponent<AudioController>().Play("yellowActivate");
    }

    /// <summary>
    /// Changes only the lighting; the layer, toggles and vignettes stay as they were.
    /// </summary>
    public void RespawnDimension()
    {
        //Forces the scene back to reality ignoring any difference in dimensions
        RenderSettings.ambientLight = Color.white;
        RenderSettings.ambientIntensity = realityIntensity;
    }

    /*==========
      Helpers
    ==========*/

    //Returns true if the switch is allowed, false if we want to deny it
    bool CheckAllowance(string targetDimension)
    {
        //With child safety on, a player holding energy can only switch to the dimension of that energy's color
        if (childSafety)
        {
            // The held sphere's tag must equal the dimension name ("Blue", "Red", "Yellow") for
            // the switch to go through.
            if (GameObject.Find("HeldEnergy") != null)
            {
                if (GameObject.Find("HeldEnergy").gameObject.tag != targetDimension)
                    return false;
                else
                    return true;
            }
            else
                return true;
        }
        else
        {
            return true;
        }
    }
}
