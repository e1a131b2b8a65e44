/*
 * Drives first-person aiming: each frame it picks the layer mask for the player's current layer (8
 * to 11), casts a ray, shows tooltips for what was hit, and turns interact and throw key input
 * into box pushing, energy pickup, priming and throwing. The latest hit is kept in a field that
 * ToolTipChecker and ThrowEnergy read after Update fills it. Pushing goes through StartPushing and
 * StopPushing, which share boxPushed, lastBoxPushed and wasStacked and set player constraints,
 * camera lock and box state. OnGUI locks the cursor and draws a crosshair whose texture
 * CrosshairSetup swaps when the player's layer changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimingScript : MonoBehaviour
{
    [Header("Raycast collision layer settings")]
    public LayerMask realityLM;
    public LayerMask blueLM;
    public LayerMask redLM;
    public LayerMask yellowLM;

    //crosshair settings
    public Texture2D crosshairTexture;
    /// <summary>
    /// CrosshairSetup copies one of these four into crosshairTexture when the player's layer
    /// changes, and the drawn size is a quarter of that texture's width and height.
    /// </summary>
    public Texture2D crosshairTextureReality;
    public Texture2D crosshairTextureBlue;
    public Texture2D crosshairTextureRed;
    public Texture2D crosshairTextureYellow;
    /// <summary>
    /// Screen rectangle that OnGUI draws into; it is recomputed only when the player's layer
    /// changes.
    /// </summary>
    Rect crosshairPosition;

    //movement
    public float projectileSpeed = 5.0f;
    public bool lockCursor;

    //mouse relocation flags
    bool boxPushed;
    /// <summary>
    /// Latches true the first frame a box is held while the player is empowered; while set, a
    /// HeavyBox can be pushed, and losing empowerment stops the push.
    /// </summary>
    bool heavyButEmpowered;
    /// <summary>
    /// Checked before an interact press is passed to EnergyManipulation.Interact; nothing in this
    /// class writes it.
    /// </summary>
    public bool handReturned = true;
    /// <summary>
    /// True once a tooltip text has been written; ToolTipChecker writes nothing new until the
    /// aimed-at tag leaves its tooltip tags and this is cleared.
    /// </summary>
    bool toolTipMessageSent;

    /// <summary>
    /// Result of the latest successful raycast in Update; ToolTipChecker reads it and ThrowEnergy
    /// aims at its point.
    /// </summary>
    RaycastHit hit;
    RaycastHit hit2;
    string moveOnAxis;
    /// <summary>
    /// Set by StartPushing only when no push is active, and passed to every StopPushing call in
    /// Update.
    /// </summary>
    GameObject lastBoxPushed;
    /// <summary>
    /// Re-found by name each frame the player has energy; ThrowEnergy renames the sphere and clears
    /// this field.
    /// </summary>
    public GameObject heldEnergy;

    int lastLayer;
    /// <summary>
    /// Seconds of throw-key hold left before held energy becomes primed; refilled from
    /// origCountdown on priming and on an unprimed throw.
    /// </summary>
    float countdown;
    public float origCountdown = 3.0f;
    bool primed;
    /// <summary>
    /// Set when StartPushing unstacks a box, so StopPushing knows to have that box's StackingScript
    /// recheck its stack.
    /// </summary>
    bool wasStacked;
    bool primeAvailable;

    //Camera control
    public bool lockCamera;

    /// <summary>
    /// True only while ThrowEnergy runs; the throw-key release check skips requesting a throw while
    /// it is set.
    /// </summary>
    bool throwingEnergy;

    /// <summary>
    /// Mask used by the raycast; if the player's layer is outside 8 to 11 it keeps the value from
    /// the last frame that matched.
    /// </summary>
    LayerMask lm;
    StorageScript storage;

    void Start()
    {
        // primeAvailable and storage come from scene objects found by name, so LevelStart and
        // Storage must exist when this component starts.
        countdown = origCountdown;

        primeAvailable = GameObject.Find("LevelStart").GetComponent<LevelSettings>().primeAvailable;
        storage = GameObject.Find("Storage").GetComponent<StorageScript>();
    }

    void OnGUI()
    {
        // Runs only at a time scale of exactly 1; at any other scale, such as 0, this method
        // neither locks nor hides the cursor and draws no crosshair.
        if (Time.timeScale == 1.0f)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // Must run before drawing so the texture and rectangle match the current layer;
            // lastLayer starts at 0, which differs from every layer 8 to 11, so the first call
            // sets both.
            CrosshairSetup();
            GUI.DrawTexture(crosshairPosition, crosshairTexture);
        }
    }

    void Update()
    {
        // When the player has no energy, heldEnergy keeps its last value, which ThrowEnergy sets
        // to null after a throw.
        if (GameObject.FindWithTag("Player").GetComponent<EnergyManipulation>().hasEnergy)
        {
            heldEnergy = GameObject.Find("HeldEnergy");
        }

        //pick layermask based on layer the player resides in
        switch (GameObject.Find("Player").layer)
        {
            case 8:
                lm = this.realityLM;
                break;
            case 9:
                lm = this.blueLM;
                break;
            case 10:
                lm = this.redLM;
                break;
            case 11:
                lm = this.yellowLM;
                break;
        }

        //Converts the 3D position (Camera) into worldspace (to allow for local to global conversions)
        var fwd = transform.TransformDirection(Vector3.forward);
        // The ray supplies only its origin, the screen point under the mouse, which is the screen
        // centre once OnGUI locks the cursor; the cast itself runs along this object's forward
        // direction.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        //Main raycasting device; aiming at empty space leaves nothing to act on this frame
        if (!Physics.Raycast(ray.origin, fwd, out this.hit, 1000.0f, this.lm))
            return;

        // Past the early return, hit has a collider, which every check below reads without a null
        // test; key presses and releases on frames with no hit are not handled here.
        Vector3 parentPos = transform.parent.position;

        //Where the tooltips and such are handled (UI)
        ToolTipChecker();

        //Turns the object ALWAYS to face the crosshair
        if(heldEnergy != null)
        {
            // Facing hit.point each frame keeps the sphere pointed at the spot ThrowEnergy will
            // send it toward.
            heldEnergy.transform.LookAt(hit.point);
        }

        //Main controls involving player interaction with objects, based on mouse1 input
        if (Input.GetKeyDown(storage.keyBindings["KB_Interact"]) || Input.GetKeyDown(KeyCode.JoystickButton4))
        {
            // A single press interacts only with colliders closer than 2 units, and only while
            // handReturned is true.
            if (hit.distance < 2.0f)
            {
                if(this.handReturned)
                {
                    GameObject.FindWithTag("Player").GetComponent<EnergyManipulation>().Interact(hit.collider);
                }
            }
        }
        

        //interact continuously while key is held
        if (Input.GetKey(storage.keyBindings["KB_Interact"]) || Input.GetKey(KeyCode.JoystickButton4))
        {
            //if the object's layer is in the same layer as the player, or is the same color but a grayed out version of that same color
            if (hit.collider.gameObject.layer == 8 || (hit.collider.gameObject.layer == 12 && GameObject.Find("Player").layer == 9))
            {
                // Layer 12 counts as the blue player's own layer, matching the tooltip rule that a
                // box sits on the player's layer plus 3 (9 + 3 = 12); boxes are grabbed only
                // within 1 unit, and any other case releases an active push.
                if (hit.distance < 1.0f)
                {
                    if (hit.collider.tag == "MovableBox" || hit.collider.tag == "HeavyBox")
                    {
                        if (!heavyButEmpowered && GameObject.FindGameObjectWithTag("Player").gameObject.GetComponent<PlayerController>().empowered)
                        {
                            heavyButEmpowered = true;
                        }
                        // StopPushing also clears the latch, so in the same frame the check below
                        // stops letting a HeavyBox move.
                        if (heavyButEmpowered && !GameObject.FindGameObjectWithTag("Player").gameObject.GetComponent<PlayerController>().empowered)
                        {
                            StopPushing(lastBoxPushed);
                        }

                        if (hit.collider.tag == "MovableBox" || heavyButEmpowered)
                        {
                            // The axis is chosen every frame the key is held, so turning while
                            // pushing can change the box's axis mid-push.
                            DetermineMovementAxis(hit);
                            GameObject.Find("Hands").GetComponent<HandController>().StartMoving(hit);
                        }
                    }
                    else if (boxPushed) 
                    {
                        StopPushing(lastBoxPushed);
                        boxPushed = false;
                    }
                }
                else if (boxPushed)
                {
                    StopPushing(lastBoxPushed);
                    boxPushed = false;
                }
            }
            else if (boxPushed)
            {
                StopPushing(lastBoxPushed);
                boxPushed = false;
            }

            //If player changes to a layer that is NOT the same as the box's override layer, we must stop pushing it
            if (boxPushed && hit.collider.gameObject.layer == 12 && GameObject.Find("Player").layer != 9)
            {
                StopPushing(lastBoxPushed);
            }

            //Pick up energy thrown by player
            if (hit.distance < 3.0f && hit.collider.name == "ThrownEnergy")
            {
                // A thrown sphere may sit 8 layers above the player: ThrowEnergy moves reality
                // throws from 8 to 16, and 16 - 8 matches a reality player's layer 8.
                if (GameObject.Find("Player").layer == hit.collider.gameObject.layer || GameObject.Find("Player").layer == hit.collider.gameObject.layer - 8)
                {
                    // Only a player without energy picks up, so a sphere is destroyed only when
                    // its tag is handed to HandController.
                    if (!GameObject.Find("Player").GetComponent<EnergyManipulation>().hasEnergy)
                    {
                        GameObject.Find("Hands").GetComponent<HandController>().GrabThrownEnergy(hit.collider.tag);
                        Destroy(hit.collider.gameObject);
                    }
                }
            }
        }



        // Releasing the interact key ends an active push.
        if (Input.GetKeyUp(storage.keyBindings["KB_Interact"]) || Input.GetKeyUp(KeyCode.JoystickButton4) )
        {
            if (boxPushed)
            {
                StopPushing(lastBoxPushed);
            }
        }

        //if the player is able to prime an energy sphere
        if(Input.GetKey(storage.keyBindings["KB_Throw"]) || Input.GetKey(KeyCode.JoystickButton5))
        {
            // Priming needs the level's primeAvailable flag and held energy; holding the throw key
            // for origCountdown seconds (3 by default, about 180 frames at 60 fps) sets primed and
            // refills countdown, while an early release keeps the partly spent value until
            // ThrowEnergy resets it.
            if (primeAvailable && GameObject.FindWithTag("Player").GetComponent<EnergyManipulation>().hasEnergy && !primed)
            {
                countdown -= Time.deltaTime;

                if (countdown <= 0.0f)
                {
                    countdown = origCountdown;
                    primed = true;
                }
            }
        }



        if ( Input.GetKeyUp(storage.keyBindings["KB_Throw"]) || Input.GetKeyUp(KeyCode.JoystickButton5) )
        {
            // A throw is requested only on release, with energy held and no push active; the
            // request goes to HandController.ThrowEnergy rather than this class's ThrowEnergy.
            if (GameObject.FindWithTag("Player").GetComponent<EnergyManipulation>().hasEnergy && !throwingEnergy && !boxPushed)
            {
                GameObject.Find("Hands").GetComponent<HandController>().ThrowEnergy();
            }
        }
    }

    /// <summary>
    /// Records the box only on the first call of a push; with the interact key held it marks the
    /// box movable, unstacks it, tells the player controller about the box and locks the camera,
    /// and otherwise it ends any active push.
    /// </summary>
    public void StartPushing(RaycastHit target)
    {
        if (!boxPushed)
        {
            this.lastBoxPushed = target.collider.gameObject;
            this.boxPushed = true;
        }

        if (Input.GetKey(storage.keyBindings["KB_Interact"]) || Input.GetKey(KeyCode.JoystickButton4))
        {
            target.collider.gameObject.GetComponent<MovableBoxScript>().movable = true;

            //if box is stacked, make it unstacked
            if (target.collider.gameObject.GetComponentInChildren<StackingScript>() && target.collider.gameObject.GetComponentInChildren<StackingScript>().stacked)
            {
                // The unstack is remembered in wasStacked so StopPushing can restore the stack
                // later.
                target.collider.gameObject.GetComponentInChildren<StackingScript>().stacked = false;
                wasStacked = true;
            }

            // Undone by MovingABox(null, false) in StopPushing; lockCamera stays set until then.
            GameObject.FindWithTag("Player").GetComponent<RigidbodyFirstPersonController>().MovingABox(target.collider.gameObject, true);
            lockCamera = true;
        }
        else if (boxPushed)
        {
            StopPushing(lastBoxPushed);
            this.boxPushed = false;
        }
    }

    /// <summary>
    /// Needs heldEnergy to be set and hit to hold a recent raycast; the sphere is detached and
    /// given a Rigidbody without gravity and with rotation frozen, so it flies straight.
    /// </summary>
    public void ThrowEnergy()
    {
        throwingEnergy = true;
        
        heldEnergy.transform.parent = null;
        heldEnergy.AddComponent<Rigidbody>();
        heldEnergy.GetComponent<Rigidbody>().useGravity = false;
        heldEnergy.GetComponent<Rigidbody>().mass = 1f;
        heldEnergy.GetComponent<Rigidbody>().angularDrag = 0f;
        heldEnergy.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

        //Apply force in the direction of the vector created by destination - origin
        Vector3 destination = hit.point;
        Vector3 origin = heldEnergy.transform.position;
        Vector3 directionVec = destination - origin;
        // Normalising makes the speed independent of distance: with hit.point 10 units ahead and
        // projectileSpeed 5, the velocity is 5 units per second toward it, the same as for a point
        // 100 units away.
        heldEnergy.GetComponent<Rigidbody>().velocity = directionVec.normalized * this.projectileSpeed;

        heldEnergy.GetComponent<SphereCollider>().enabled = true;
        // After this rename the HeldEnergy lookup in Update no longer finds the sphere, and the
        // pickup check in Update looks for this name.
        heldEnergy.name = "ThrownEnergy";

        // Collision with the player's capsule is turned off so the sphere does not strike its
        // thrower.
        Physics.IgnoreCollision(heldEnergy.GetComponent<SphereCollider>(),GameObject.Find("Player").GetComponent<CapsuleCollider>(),true);

        heldEnergy.layer = GameObject.FindWithTag("Player").gameObject.layer;

        heldEnergy.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);


        //When thrown, the immobile energy sphere isnt rendered anymore, instead its replaced by a moving one
        heldEnergy.transform.FindChild("Thrown_Effect").gameObject.SetActive(true);
        heldEnergy.transform.FindChild("Held_Effect").gameObject.SetActive(false);

        //So the children don't trigger objects
        if (heldEnergy.layer == 8)
        {
            heldEnergy.layer = 16;
        }

        // Children copy the final layer, after any change from 8 to 16, so the effects share the
        // sphere's layer.
        foreach (Transform child in heldEnergy.transform)
        {
            child.gameObject.layer = heldEnergy.layer;
        }

        //Take note of what layer the ball was thrown in to make sure we don't pickup blue energy in an absent blue layer
        heldEnergy.GetComponent<ThrownEnergy>().layerThrownIn = heldEnergy.layer;

        //Tell the player he no longer has this held energy
        GameObject.FindWithTag("Player").GetComponent<EnergyManipulation>().heldEnergy = null;
        // Clearing hasEnergy stops Update from looking up a held sphere and allows a later pickup.
        GameObject.FindWithTag("Player").GetComponent<EnergyManipulation>().hasEnergy = false;

        if (heldEnergy.tag == "Red" || heldEnergy.tag == "Yellow")
        {
            // Only red and yellow spheres get a fixed lifetime of 3 here.
            heldEnergy.GetComponent<ThrownEnergy>().lifetime = 3.0f;
        }

        if (primed)
        {
            if (heldEnergy.tag != "Blue")
            {
                heldEnergy.transform.Find("ProximityEffect").GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                // A primed blue sphere grows from 0.5 to 1.5 per axis; the other colours turn on
                // their proximity effect instead.
                heldEnergy.transform.localScale *= 3;
            }

            // Cleared here, so the next throw needs a fresh full hold to be primed.
            primed = false;

            if (heldEnergy.tag != "Blue")
            {
                heldEnergy.transform.Find("ProximityEffect").GetComponent<SphereCollider>().enabled = true;
            }

            heldEnergy.GetComponent<ThrownEnergy>().primed = true;
        }
        else
        {
            // An unprimed throw refills the countdown so a partial hold does not carry over to the
            // next sphere.
            countdown = origCountdown;
        }

        // heldEnergy is set again only when Update finds a new HeldEnergy object.
        heldEnergy = null;
        throwingEnergy = false;
    }

    /// <summary>
    /// Picks an axis from the player's yaw and swaps it when sideways input outweighs forward
    /// input; if both inputs are equal, such as both 0, neither the box's axis nor the constraints
    /// change.
    /// </summary>
    void DetermineMovementAxis(RaycastHit hit)
    {
        //Find the Euler angle of our current rotation in 360-degree
        Vector3 rotation = GameObject.Find("Player").gameObject.transform.rotation.eulerAngles;

        //Set the appropriate axis based on where player is currently facing
        //X Axis
        if ((rotation.y > 250.0f && rotation.y < 290.0f) || (rotation.y > 70.0f && rotation.y < 110.0f))
        {
            // Yaw between 70 and 110 or between 250 and 290 means X; a yaw such as 45 falls in no
            // window and keeps the previous moveOnAxis.
            moveOnAxis = "X";
        }
        //Z Axis
        if ((rotation.y > 160.0f && rotation.y < 200.0f) || rotation.y > 340.0f || rotation.y < 20.0f)
        {
            // Yaw between 160 and 200, above 340 or below 20 means Z.
            moveOnAxis = "Z";
        }


        //If the player spins around and points his camera 90 degrees so his movement axis switches, the box has to know this new movement axis
        //but only if he's moving in the original axis that this change was prompted by
        if (Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Abs(Input.GetAxis("Horizontal")))
        {
            // With yaw 90 and forward input, the box gets X and the player is frozen on Y and Z,
            // so both move only along X.
            hit.collider.gameObject.GetComponent<MovableBoxScript>().moveOnAxis = moveOnAxis;
            if (moveOnAxis == "X")
            {
                GameObject.Find("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            }
            else if (moveOnAxis == "Z")
            {
                GameObject.Find("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
            }
        }
        else if (Mathf.Abs(Input.GetAxis("Vertical")) < Mathf.Abs(Input.GetAxis("Horizontal")))
        {
            // Sideways input swaps the axis, so with yaw 90 and strafing the box moves along Z.
            if (moveOnAxis == "X")
                moveOnAxis = "Z";
            else
                moveOnAxis = "X";

            hit.collider.gameObject.GetComponent<MovableBoxScript>().moveOnAxis = moveOnAxis;
            if (moveOnAxis == "X")
            {
                GameObject.Find("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            }
            else if (moveOnAxis == "Z")
            {
                GameObject.Find("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
            }
        }
    }
    
    /// <summary>
    /// Expects a box that carries MovableBoxScript; it undoes each change StartPushing and
    /// DetermineMovementAxis made.
    /// </summary>
    public void StopPushing(GameObject box)
    {
        GameObject.Find("Hands").GetComponent<HandController>().StopMoving();

        box.gameObject.GetComponent<MovableBoxScript>().movable = false;
        box.gameObject.GetComponent<MovableBoxScript>().moveOnAxis = null;
        heavyButEmpowered = false;
        boxPushed = false;
        // Restores the player's plain rotation freeze and removes the axis locks set by
        // DetermineMovementAxis.
        GameObject.Find("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        GameObject.FindWithTag("Player").GetComponent<RigidbodyFirstPersonController>().MovingABox(null, false);

        //if box was stacked when player grabbed it, this reinstates the stack otherwise the stack feature breaks
        if (wasStacked == true)
        {
            // The StackingScript recheck runs only when StartPushing had unstacked this box.
            box.gameObject.GetComponentInChildren<StackingScript>().CheckStackingStatus();
            wasStacked = false;
        }

        lockCamera = false;
    }

    /// <summary>
    /// Writes a tooltip once and then leaves it until the aimed-at tag is none of the five tooltip
    /// tags; hits between 2 and 5 units set no new text.
    /// </summary>
    void ToolTipChecker()
    {
        if (this.toolTipMessageSent)
        {
            // Any tag outside these five clears the text and allows a new tooltip.
            if (this.hit.collider.tag != "MovableBox" && this.hit.collider.tag != "Converter" && this.hit.collider.tag != "PowerSource" && this.hit.collider.tag != "RawEnergy" && this.hit.collider.tag != "Button")
            {
                GameObject.Find("Tooltips").GetComponent<Text>().text = string.Empty;
                this.toolTipMessageSent = false;
            }
        }
        else if (!this.toolTipMessageSent && this.hit.distance < 2.0f)
        {
            //Box tooltips
            if (this.hit.collider.tag == "MovableBox")
            {
                // A box's tooltip shows in reality or when the box's layer is the player's plus 3,
                // such as a blue player on 9 and a box on 12.
                if (this.hit.collider.gameObject.layer == 8 || GameObject.Find("Player").layer == this.hit.collider.gameObject.layer - 3)
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = "Hold down MOUSE1 to push/pull.";
                    this.toolTipMessageSent = true;
                }
            }

            //Button tooltips
            if (this.hit.collider.tag == "Button")
            {
                GameObject.Find("Tooltips").GetComponent<Text>().text = "Press MOUSE1 to activate";
                this.toolTipMessageSent = true;
            }

            //Non-holding energy tooltips
            if (this.hit.collider.tag == "Converter" || this.hit.collider.tag == "PowerSource")
            {
                // A converter without energy asks for BLUE and a power source without energy asks
                // for YELLOW; either one with energy asks for RED.
                string desiredColor = null;
                if (this.hit.collider.tag == "Converter")
                {
                    if (!this.hit.collider.gameObject.GetComponent<EnergyConverter>().hasEnergy)
                        desiredColor = "BLUE";
                    else
                        desiredColor = "RED";
                }

                if (this.hit.collider.tag == "PowerSource")
                {
                    if (!this.hit.collider.gameObject.GetComponent<PowerSource>().hasEnergy)
                        desiredColor = "YELLOW";
                    else
                        desiredColor = "RED";
                }

                // The hint depends on whether a sphere is held: without one it names the colour
                // needed, with one it prompts to place it.
                if (this.heldEnergy == null)
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = "You need " + desiredColor + " energy to interact with this machine.";
                    this.toolTipMessageSent = true;
                }

                //Holding energy tooltips
                else
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = "Press MOUSE1 to place energy.";
                    this.toolTipMessageSent = true;
                }
            }

            // Raw energy uses the same plus-3 layer rule as boxes.
            if (this.hit.collider.tag == "RawEnergy" && GameObject.Find("Player").layer == hit.collider.gameObject.layer - 3)
            {
                if (this.heldEnergy == null)
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = "Press MOUSE1 to collect energy.";
                    this.toolTipMessageSent = true;
                }
                else
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = "You are already holding energy.";
                    this.toolTipMessageSent = true;
                }
            }
        }
        else if (!this.toolTipMessageSent && this.hit.distance > 5.0f)
        {
            // Beyond 5 units only the throw prompt or the colour-needed message is shown,
            // depending on whether a sphere is held.
            if (this.heldEnergy != null)
            {
                if (this.hit.collider.tag == "Converter" || this.hit.collider.tag == "PowerSource")
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = "Press MOUSE2 to throw energy.";
                    this.toolTipMessageSent = true;
                }

                // Aiming at level geometry or an untagged collider writes an empty tooltip.
                if (this.hit.collider.tag == "Level" || this.hit.collider.tag == "Untagged")
                {
                    GameObject.Find("Tooltips").GetComponent<Text>().text = string.Empty;
                    this.toolTipMessageSent = true;
                }
            }
            else
            {
                if (this.hit.collider.tag == "Converter" || this.hit.collider.tag == "PowerSource")
                {
                    string desiredColor = null;
                    if (this.hit.collider.tag == "Converter")
                    {
                        if (!this.hit.collider.gameObject.GetComponent<EnergyConverter>().hasEnergy)
                            desiredColor = "BLUE";
                        else
                            desiredColor = "RED";
                    }

                    if (this.hit.collider.tag == "PowerSource")
                    {
                        if (!this.hit.collider.gameObject.GetComponent<PowerSource>().hasEnergy)
                            desiredColor = "YELLOW";
                        else
                            desiredColor = "RED";
                    }

                    GameObject.Find("Tooltips").GetComponent<Text>().text = "You need " + desiredColor + " energy to interact with this machine.";
                    this.toolTipMessageSent = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs its body only when the player's layer differs from lastLayer; a layer outside 8 to 11
    /// keeps the current texture but still recomputes the rectangle.
    /// </summary>
    public void CrosshairSetup()
    {
        //Change crosshair only when changing layers (Reality to blue, etc).
        if (GameObject.Find("Player").layer != this.lastLayer)
        {
            this.lastLayer = GameObject.Find("Player").layer;

            switch (this.lastLayer)
            {
                //Reality Crosshair
                case 8:
                    this.crosshairTexture = this.crosshairTextureReality;
                    break;

                //Blue crosshair
                case 9:
                    this.crosshairTexture = this.crosshairTextureBlue;
                    break;

                //Red crosshair
                case 10:
                    this.crosshairTexture = this.crosshairTextureRed;
                    break;

                //Yellow crosshair
                case 11:
                    this.crosshairTexture = this.crosshairTextureYellow;
                    break;
            }

            // Texture sizes are integers, so this divides as integers: a 130 by 130 texture gives
            // 32 by 32, centred at (944, 524) on a 1920 by 1080 screen.
            float width = (this.crosshairTexture.width / 4);
            float height = (this.crosshairTexture.height / 4);
            crosshairPosition = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
        }
    }

    /// <summary>
    /// Draws a red ray 1.19 units long along this object's forward direction from the parent's
    /// position, shown only while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        var fwd = transform.TransformDirection(Vector3.forward) * 1.19f;

        Gizmos.DrawRay(transform.parent.position, fwd);
    }
}
