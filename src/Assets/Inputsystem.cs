/*
 * Reads keyboard and mouse each frame and forwards it to the Playeractions component on the object
 * tagged "Player". Held WASD keys call the movement methods every frame, while space and left
 * shift act only on the frame the key goes down.
 */
using UnityEngine;

public class Inputsystem : MonoBehaviour
{
    private Playeractions Playeractions;

    void Start()
    {
        // Found once here; every call in Update goes through this reference.
        Playeractions = GameObject.FindGameObjectWithTag("Player").GetComponent<Playeractions>();
    }

    void Update()
    {
        Input.GetKeyDown("mouse 0");

        if (Input.GetKeyDown("mouse 1")) {
            Debug.Log("Right click");
        }
        if (Input.GetKeyDown("space")) {
            Playeractions.jump();
        }
        if (Input.GetKey("w")) {
            Playeractions.forward();
        }
        if (Input.GetKey("a")) {
            Playeractions.left();
        }
        if (Input.GetKey("s")) {
            Playeractions.backward();
        }
        if (Input.GetKey("d")) {
            Playeractions.right();
        }
        if (Input.GetKeyDown("left shift")) {
            Playeractions.dash();
        }
        if (Input.GetKeyDown("left ctrl")) {
            Debug.Log("Ctrl");
        }
    }
    void FixedUpdate()
    {
        
    }
}
