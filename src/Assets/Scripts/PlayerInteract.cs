/*
 * On an Interact press, casts a ray from origin along its forward axis and starts using the
 * station it hits, if the collider is tagged Station and has a StationInteraction.
 */
using UnityEngine;

public class PlayerInteract : MonoBehaviour
{
    public Transform origin;
    public LayerMask mask;

    public float interactDistance = 3.0f;

    public GameObject TEMPFood;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Skipping while stationed stops the player from entering another station before leaving
        // the current one.
        if(GlobalScript.Globals.isPaused == true ||
            GlobalScript.Globals.playerIsStationed == true)
        {
            return;
        }

        if(Input.GetButtonDown("Interact"))
        {
            RaycastHit hit;
            Ray ray = new Ray(origin.position, origin.forward);
            Debug.DrawRay(origin.position, origin.forward, Color.white, 50.0f);

            // Only colliders in mask within interactDistance, 3 units by default, count.
            if(Physics.Raycast(ray, out hit, interactDistance, mask))
            {
                if (hit.collider.gameObject.tag == "Station")
                {
                    StationInteraction station = hit.collider.gameObject.GetComponent<StationInteraction>();
                    if (station)
                    {
                        station.StartUsing();
                    }
                }
            }
        }
    }
}
