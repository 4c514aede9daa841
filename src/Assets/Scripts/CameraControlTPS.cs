/*
 * Third-person camera that follows the object tagged Player from behind and slightly to one side.
 * Each LateUpdate it first places a target point _distance behind the player along the camera's
 * current facing, offset sideways and set at a fixed height above the player. PositionCorrection
 * then pulls that point in front of any obstacle, the pitch is set from the clamped _rotationY,
 * and the camera moves to the point directly or through a Lerp. Running in LateUpdate lets the
 * player move first in each frame.
 */
using UnityEngine;

public class CameraControlTPS : MonoBehaviour
{
    [Header("Over The Shoulder")]
    [SerializeField]
    private float _offsetPosition;

    [Header("Invert")]
    [SerializeField]
    private InversionX _inversionX;
    [SerializeField]
    private InversionY _inversionY;

    float _rotationY;

    int _inversY;
    int _inversX;

    Transform _player;

    [Header("General")]
    [SerializeField]
    private float _sensitivity = 2.0f;
    [SerializeField]
    private float _distance = 5.0f;
    [SerializeField]
    private float _height = 2.3f;

    [Header("Clamp Angle")]
    [SerializeField]
    private float _minY = 15.0f;
    [SerializeField]
    private float _maxY = 15.0f;

    [Header("Smooth Movement")]
    [SerializeField]
    private Smooth _smooth = Smooth.Enabled;
    [SerializeField]
    private float _speed = 8.0f;

    private void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").transform;

        // The MainCamera tag lets Camera.main find this camera.
        gameObject.tag = "MainCamera";
    }

    private Vector3 PositionCorrection(Vector3 target, Vector3 position)
    {
        Debug.DrawLine(target, position, Color.blue);
        RaycastHit hit;
        // Linecast from the player to the desired spot with no layer mask. On a hit, the camera
        // sits at the hit distance behind the target along its own facing and keeps the requested
        // height, so with _distance 5 and a wall 3 units away it ends 3 units back.
        if (Physics.Linecast(target, position, out hit))
        {
            float distance = Vector3.Distance(target, hit.point);
            Vector3 regPos = target - transform.rotation * Vector3.forward * distance;
            position = new Vector3(regPos.x, position.y, regPos.z);
        }
        return position;
    }

    private void LateUpdate()
    {
        if (_player)
        {
            if (_inversionX == InversionX.Disabled)
            {
                _inversX = 1;
            }
            else
            {
                _inversX = -1;
            }

            if (_inversionY == InversionY.Disabled)
            {
                // With Y inversion disabled the sign is -1, so pitch is the negated _rotationY.
                _inversY = -1;
            }
            else
            {
                _inversY = 1;
            }

            Vector3 position = _player.position - transform.rotation * Vector3.forward * _distance;
            //Se deplacer sur la gauche en Over The Shoulder
            position += (transform.rotation * Vector3.right * _offsetPosition);

            // Height is fixed relative to the player and does not depend on camera pitch.
            position = new Vector3(position.x, _player.position.y + _height, position.z);

            position = PositionCorrection(_player.position, position);

            // Abs makes the limits sign-independent, so with both set to 15 the pitch stays within
            // -15 to 15 degrees.
            _rotationY = Mathf.Clamp(_rotationY, -Mathf.Abs(_minY), Mathf.Abs(_maxY));
            transform.localEulerAngles = new Vector3(_rotationY * _inversY, transform.localEulerAngles.y, 0);

            if (_smooth == Smooth.Disabled)
            {
                transform.position = position;
            }
            else
            {
                // Each frame the Lerp covers _speed × deltaTime of the remaining gap, e.g. 8 ×
                // 0.02 = 0.16 at 50 fps.
                transform.position = Vector3.Lerp(transform.position, position, _speed * Time.deltaTime);
            }
        }
    }

    public enum Smooth { Disabled, Enabled }
    public enum InversionX { Disabled, Enabled }
    public enum InversionY { Disabled, Enabled }
}
