/*
 * Kills the player and respawns them with a fade to black. KillPlayer acts once per life, guarded
 * by PlayerController.alive. It resets the dimension, turns off dimension and movement control,
 * shows the death canvas and sets fade. After respawnSpeed seconds, Respawner destroys the old
 * player, creates the prefab at SpawnPoint and clears fade. Update lerps the fade panel toward
 * black or clear according to fade, and RespawnTimer hides the death canvas two seconds after
 * respawning. KillPlayer2 does the same work at once, with no alive check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Spawner : MonoBehaviour
{

    GameObject SpawnPoint;

    GameObject player;
    public GameObject PrefabPlayer;

    public float fadeSpeed = 1.0f;
    public float respawnSpeed = 1.0f;

    DimensionController DimensionController;

    GameObject DeathCanvas;
    Canvas DeathCanvasComp;
    GameObject FadeToBlackPanel;
    Image FTB;
    bool fade;
    RigidbodyFirstPersonController rbScript;
    Scene scene;

    void Start()
    {
        DeathCanvas = GameObject.Find("DeathCanvas");
        FadeToBlackPanel = GameObject.Find("FadeToBlackPanel");
        FTB = FadeToBlackPanel.GetComponent<Image>();
        DeathCanvasComp = DeathCanvas.GetComponent<Canvas>();
    }

    /// <summary>
    /// Any collider tagged Player that enters this trigger kills the player.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            KillPlayer();
        }
    }

    public void KillPlayer()
    {
        player = GameObject.FindWithTag("Player");

        if (player.GetComponent<PlayerController>().alive)
        {
            // alive is cleared here, so further trigger entries during the delay do not start a
            // second DeathTimer.
            player.GetComponent<PlayerController>().alive = false;

            this.DimensionController = player.GetComponent<DimensionController>();
            this.DimensionController.RespawnDimension();
            DimensionController.enabled = false;

            rbScript = player.GetComponent<RigidbodyFirstPersonController>();
            rbScript.enabled = false;

            // SpawnPlayer reads this SpawnPoint, so a kill must have run the lookup first.
            SpawnPoint = GameObject.Find("SpawnPoint");


            DeathCanvasComp.enabled = true;
            fade = true;

            StartCoroutine(DeathTimer());
            
        }
    }

    public void KillPlayer2()
    {
        player = GameObject.FindWithTag("Player");


        this.DimensionController = player.GetComponent<DimensionController>();
        this.DimensionController.RespawnDimension();
        DimensionController.enabled = false;

        rbScript = player.GetComponent<RigidbodyFirstPersonController>();
        rbScript.enabled = false;

        SpawnPoint = GameObject.Find("SpawnPoint");


        DeathCanvasComp.enabled = true;
        fade = true;

        Respawner();
    }

    IEnumerator RespawnTimer()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2));
        DeathCanvasComp.enabled = false;
    }

    IEnumerator DeathTimer()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(respawnSpeed));
        Respawner();
    }

    void Respawner()
    {
        Destroy(player);

        Debug.Log("Respawn");
        SpawnPlayer();
        fade = false;

        StartCoroutine(RespawnTimer());
    }

    public void SpawnPlayer()
    {
        GameObject NewPlayer = Instantiate(PrefabPlayer, SpawnPoint.transform.position, SpawnPoint.transform.rotation) as GameObject;
        // Instantiate adds "(Clone)" to the name, and scripts such as TeleportScript find the
        // player by the exact name Player.
        NewPlayer.name = "Player";
        NewPlayer.GetComponentInChildren<AimingScript>().CrosshairSetup();
    }

    void Update()
    {
        if (DeathCanvas == enabled)
        {
            if (fade)
            {
                // Lerp with fraction fadeSpeed * deltaTime closes a share of the remaining gap
                // each frame; at fadeSpeed 1 and 60 fps that is about 1.7 percent, so the color
                // nears black without reaching it exactly.
                FTB.color = Color.Lerp(FTB.color, Color.black, fadeSpeed * Time.deltaTime);
            }

            else if (!fade)
            {
                FTB.color = Color.Lerp(FTB.color, Color.clear, fadeSpeed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Reloads the active scene by name, which resets the whole level rather than respawning the
    /// player.
    /// </summary>
    public void NewDeath()
    {
        scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }
}
