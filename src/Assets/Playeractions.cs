/*
 * Moves the player by setting its Rigidbody position each physics step; only the jump uses a
 * force. Key handlers called from Update build inputDirection and set buttonPressed. FixedUpdate
 * turns that into a direction relative to the player's facing, advances walk and dash speeds on a
 * sine curve, then clears the flag and moves the body.
 */
using UnityEngine;

public class Playeractions : MonoBehaviour
{

    // components
    private Rigidbody rb;

    private Playerdetection playerdetection;

    //directions
    private Vector3 direction;
    private Vector3 dashDirection;
    private Vector3 inputDirection;
    //forces
    [SerializeField] private float yForce;

    //stats
    [SerializeField] private float maxSpeed;
    [SerializeField] private float speed;
    [SerializeField] private float acceleration;
    [SerializeField] private float drag;
    [SerializeField] private float dashCooldown;

    [SerializeField] private float dashCooldownTimer;
    [SerializeField] private float dashSpeed;
    [SerializeField] private float maxDashSpeed;
    [SerializeField] private float dashTime;


    //bools
    [SerializeField] private bool test1;
    [SerializeField] private bool jumped;
    [SerializeField] private bool dashed;

    private float x;
    private bool buttonPressed;

    private Transform player;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        playerdetection = GameObject.FindGameObjectWithTag("Player").GetComponent<Playerdetection>();

        speed = 0;
        dashSpeed = 0;
        player = GetComponent<Transform>();
    }

    //updates each frame
    void Update()
    {
        // if the dash is on cd, update the cooldown
        updateDashCooldown();
    }

    void FixedUpdate() 
    {
        // calculates horizontal motion
        horizontalMotion();

        // checks if the player has contact with the floor
        hasJumped();
    }
     

    private void hasJumped() {
        // jumped is cleared only while the floor ray misses, so after a jump the player must leave
        // the floor and land again before jump() can fire.
        if (!playerdetection.floorContact) {
            jumped = false;
        }
    }

    //updates the cooldownTimer
    private void updateDashCooldown() {
        if (dashCooldown > 0) {
            dashCooldown -= Time.deltaTime;
        }
    }

    public void jump() {
        if (!jumped && playerdetection.floorContact) {
            rb.AddForce(0f, yForce, 0f);
            jumped = true;
        }
    }

    public void forward() {
        // The first key handled since the last physics step clears the old direction, and later
        // keys add to it, so W plus A gives (1, 0, 1). Extra frames before a step only lengthen
        // it, which normalizing removes.
        if (!buttonPressed) inputDirection = Vector3.zero;
        inputDirection.x += 1;
        buttonPressed = true;
    }

    public void backward() {
        if (!buttonPressed) inputDirection = Vector3.zero;
        inputDirection.x -= 1;
        buttonPressed = true;
    }

    public void left() {
        if (!buttonPressed) inputDirection = Vector3.zero;
        inputDirection.z += 1;
        buttonPressed = true;
    }

    public void right() {
        if (!buttonPressed) inputDirection = Vector3.zero;
        inputDirection.z -= 1;
        buttonPressed = true;
    }

    public void dash() {
        if (dashCooldown <= 0f) {
            // dashCooldown doubles as the dash clock and restarts at dashCooldownTimer. The dash
            // keeps the last computed direction, so before any movement it moves nothing.
            dashCooldown = dashCooldownTimer;
            dashDirection = direction;
            dashDirection.Normalize();
        }
    }

    //finds the direction according to the player's direction 
    public void findDirection() {
        inputDirection.Normalize();
        // Positive z, the A key, points left because player.right is subtracted.
        direction = (player.forward * inputDirection.x) - (player.right * inputDirection.z);
        direction.Normalize();
    }

    // the speed alghorithm is built ontop the sin function
    public float findSpeed(float xLower, float xUpper, float acceleration, float speed, float maxSpeed, float drag, bool condition) {
        // The current speed is turned back into a phase on the sine curve: 5 of maxSpeed 10 gives
        // 0.524. Accelerating by 0.1 makes 0.624 and a speed of 5.84. Clamping to 0..π/2 keeps
        // speed between 0 and maxSpeed.
        float x = Mathf.Asin(speed/maxSpeed);
        if (condition) {
            x = x + (Time.fixedDeltaTime * acceleration);
        }else {
            x = x - (Time.fixedDeltaTime * speed * drag);
        }
        x = Mathf.Clamp(x, xLower, xUpper);
        speed = maxSpeed * Mathf.Sin(x);

        return speed;
    }

    public void horizontalMotion() {
        float speedProp = maxDashSpeed / maxSpeed;
        findDirection();

        speed = findSpeed(0, Mathf.PI/2, acceleration, speed, maxSpeed, drag, buttonPressed);
        //while less than 30% of the cooldown time (dashCooldownTimer) has passed, the dash speeds up, afterwards it slows down
        dashSpeed = findSpeed(0, Mathf.PI/2, acceleration * speedProp, dashSpeed, maxDashSpeed, drag * speedProp, ((dashCooldown > (dashCooldownTimer * 0.7f))));

        // Clearing here means a step with no key held keeps the old direction, so the player
        // coasts while speed decays.
        buttonPressed = false;
        rb.MovePosition(rb.position + (Time.fixedDeltaTime * ((direction * speed) + (dashDirection * dashSpeed))));
    }
}
