/*
 * First-person control: each physics step moves the CharacterController from the movement axes,
 * yaws the body with horizontal mouse input and pitches the camera with vertical input, unless the
 * shared flags freeze it.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMovement : MonoBehaviour
{

    public Transform fpCamera;
    private CharacterController controller;
    public float moveSpeed = 5.0f;
    public float rotSpeed = 4.0f;
    public float viewAngle = 45.0f;
    private float vertRot = 0;

    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    void FixedUpdate()
    {
        if (GlobalScript.Globals.playerIsStationed ||
            GlobalScript.Globals.isPaused == true)
        {
            return;
        }

        Vector3 movement = transform.forward * Input.GetAxis("Vertical");
        movement += transform.right * Input.GetAxis("Horizontal");

        // Normalizing keeps diagonal input as fast as straight input; zero input stays zero.
        movement = movement.normalized * moveSpeed;

        controller.Move(movement);

        transform.Rotate(new Vector3(0.0f, Input.GetAxis("Mouse X"), 0.0f) * rotSpeed);

        vertRot += Input.GetAxis("Mouse Y") * rotSpeed;
        // Pitch stays within plus or minus viewAngle degrees.
        vertRot = Mathf.Clamp(vertRot, -viewAngle, viewAngle);

        fpCamera.localEulerAngles = new Vector3(-vertRot, fpCamera.localEulerAngles.y, fpCamera.localEulerAngles.z);
    }

    public void TimerFinished()
    {
        // Levels the camera pitch and resets the stored angle, so later mouse input starts from
        // level.
        vertRot = 0;
        fpCamera.localEulerAngles = new Vector3(-vertRot, fpCamera.localEulerAngles.y, fpCamera.localEulerAngles.z);
    }
}
