/*
 * Keeps a box resting on top of another box. When a same-layer MovableBox enters this trigger from
 * above, or a TerrainCollider does so through its parent, StackBox marks the upper box's
 * StackingScript as stacked on this objParent. While stacked, FixedUpdate moves that box's
 * objParent to 1.5 units above stackedOn on every physics step. Stacking ends once stillStacking
 * is cleared and CheckStackingStatus resets stacked and stackedOn.
 */
using UnityEngine;

public class StackingScript : MonoBehaviour
{
    public bool stacked;
    private GameObject stackedOn;
    private Vector3 pos;
    public bool stillStacking;
    public Transform objParent;

    void FixedUpdate()
    {
        if (stacked)
        {
            pos = new Vector3(stackedOn.transform.position.x, stackedOn.transform.position.y + 1.5f, stackedOn.transform.position.z);
            objParent.position = pos;
        }
        if (stillStacking)
        {
            Vector3 otherPos = new Vector3(stackedOn.transform.position.x, stackedOn.transform.position.y + 1.5f, stackedOn.transform.position.z);
            // The box is released once it is more than 1.55 units from its resting point above the
            // support; for example, one shifted 2 units sideways.
            if (Vector3.Distance(objParent.position, otherPos) > 1.55f)
            {
                stillStacking = false;
                CheckStackingStatus();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.position.y > transform.position.y)
        {
            if (collider.gameObject.tag == "MovableBox")
            {
                StackBox(collider);
            }

            if (collider.gameObject.name == "TerrainCollider")
            {
                // For a TerrainCollider, the parent's collider is passed, so the StackingScript is
                // looked up under the parent.
                StackBox(collider.transform.parent.GetComponent<Collider>());
            }
        }
    }

    public void StackBox(Collider collider)
    {
        // Only boxes on the same layer stack; boxes on other layers pass without linking.
        if (gameObject.layer == collider.gameObject.layer)
        {
            collider.transform.GetComponentInChildren<StackingScript>().stackedOn = objParent.gameObject;
            collider.transform.GetComponentInChildren<StackingScript>().stacked = true;
            collider.transform.GetComponentInChildren<StackingScript>().stillStacking = true;
        }
    }

    public void CheckStackingStatus()
    {
        if (!stillStacking)
        {
            stacked = false;
            stackedOn = null;
        }
        else
        {
            stacked = true;
        }
    }
}
