using UnityEngine;

public class CameraCollision : MonoBehaviour
{
	// Camera "Follow" Properties
	[Header("Camera Properties")]
	public float DistanceAway; //how far away from the player object is the camera
	public float DistanceUp;  //how high of the player object will the camera be
   
	[Header("Player to follow")]
	public Transform target;          // Player for camera to follow

	[Header("Layer(s) to include")]
	public LayerMask CamOcclusion;          // Layer of objects to attempt to not clip through

	[Header("Map coordinate script")]

	RaycastHit hit;

	float cameraPan = 0;

    Vector3 camPosition, camMask, followMask;

    public float smooth = 4;
    public float rotateAround = 70;
    
    float cameraHeight = 55, camRotateSpeed = 180;

    void Start()
    {
        //Get target's eulerAngles on the Y axis
        rotateAround = target.eulerAngles.y - 45;
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        Vector3 followObject = new Vector3(target.position.x, (target.position.y + 2), target.position.z);

        Quaternion yawRotation = Quaternion.Euler(cameraHeight, rotateAround, cameraPan);

        Vector3 maskDirection = yawRotation * Vector3.one;

		//Update camera(this transform) to player(follow object) position
		camPosition = followObject + Vector3.up * DistanceUp - maskDirection * DistanceAway;     

        camMask = followObject + Vector3.up * DistanceUp - maskDirection * DistanceAway; // current clipping position...

        occludeRay(ref followObject); //Check if we hit enything
        smoothCamMethod();

		transform.LookAt(target);       //Look to target

        //clamp
        if (rotateAround > 360)
        {
            rotateAround = 0;
        }

        else if (rotateAround < 0)
        {
            rotateAround = rotateAround + 360;
        }
    }
	
	void smoothCamMethod() //smooth camera when move to his target
	{	
		smooth = 4;
		transform.position = Vector3.Lerp(transform.position, camPosition, Time.deltaTime * smooth);
	}

    // Check all rays are with bounds of CamOcclusion LayerMask
    void occludeRay(ref Vector3 targetFollow)
    {
        RaycastHit hitInfo = new RaycastHit();

        if (Physics.Linecast(targetFollow, camMask, out hitInfo, CamOcclusion))
        {
            smooth = 10;

            camPosition = new Vector3(hitInfo.point.x + hitInfo.normal.x * 0.5f, camPosition.y, hitInfo.point.z + hitInfo.normal.z * 0.5f);
        }
    }
}
