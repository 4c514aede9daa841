/*
 * Turns the on-screen control axes into a force on the Rigidbody each frame, relative to the
 * object's facing and with a constant downward part.
 */
using UnityEngine;

public class FPSInput : MonoBehaviour
{
    private Rigidbody rb;
    public float speed = 6.0F;
    public float gravity = -9.8F;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        float deltaX = CnControls.CnInputManager.GetAxis("Horizontal") * speed;
        float deltaZ = CnControls.CnInputManager.GetAxis("Vertical") * speed;
        Vector3 movement = new Vector3(deltaX, 0, deltaZ);
        // Clamping keeps diagonal input from exceeding speed: full input (6, 0, 6) has length 8.49
        // and becomes about (4.24, 0, 4.24).
        movement = Vector3.ClampMagnitude(movement, speed);
        movement.y = gravity;
        movement *= Time.deltaTime;
        movement = transform.TransformDirection(movement);
        rb.AddForce(movement);
    }
}
