/*
 * Casts a ray straight down from this object each physics step and stores as floorContact whether
 * it hit anything on the mask layers within range. Playeractions reads that flag to allow jumping.
 * Update only draws the same ray for debugging.
 */
using UnityEngine;

public class Playerdetection : MonoBehaviour
{
    private Playeractions Playeractions;

    [SerializeField] private float range;

    [SerializeField] private float playerPosition;

    private Ray floorCheck;

    public bool floorContact;

    public LayerMask mask;

    // finds the player actions
    void Start() {
        Playeractions = GameObject.FindGameObjectWithTag("Player").GetComponent<Playeractions>();
     }

    void Update()
    {
        // draws the floor check ray
        Debug.DrawRay(this.transform.position, this.transform.TransformDirection(Vector3.down * range));
    }

    void FixedUpdate()
    {
        floorCollision();
    }

    private void findPlayerPosition() {

    }

    // checks if the raycast has collided with anything
    public bool floorCollision() {
        floorCheck = new Ray(this.transform.position, this.transform.TransformDirection(Vector3.down * range));
        // The Ray normalizes its direction, so range here alone sets how far the check reaches.
        floorContact = Physics.Raycast(floorCheck, range, mask);

        return floorContact;
    }
}
