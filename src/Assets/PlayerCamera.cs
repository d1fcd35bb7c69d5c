using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    //using values rather than just finding the axis each time
    private float mouseX;
    private float mouseY;
    //for the up and down camera motion
    private float xRotation;

    //positions
    private Transform player;
    private Transform camera;

    //senstivity of the camera
    public float cameraSensX;
    public float cameraSensY;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        camera = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {

        // Set every frame, so the cursor is locked again the next frame if anything else changes
        // lockState.
        Cursor.lockState = CursorLockMode.Locked;

        cameraMovement();
    }

    private void getMouseMovement() {
        mouseX = Input.GetAxis("Mouse X");
        mouseY = Input.GetAxis("Mouse Y");
    }

    private void cameraMovement() {
        // gets the mouse movement
        getMouseMovement();

        // The mouse axes give this frame's movement, scaled by sensitivity; e.g. 0.5 * 2 turns by
        // 1 degree.
        float posX = mouseX * cameraSensX;
        float posY = mouseY * cameraSensY;

        // rotate the camera keeping in mind that -= posY is needed to be more intuitive
        camera.Rotate(-posY,0f,0f);
        // rotate the player 
        player.Rotate(0f, posX, 0f);
    }
}
