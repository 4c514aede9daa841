/*
 * Moves a physics body from on-screen stick input relative to the main camera, caps its horizontal
 * speed, turns a separate transform toward the move direction and feeds Run and Jump flags to an
 * Animator. Jump is called from outside and starts a cooldown that FixedUpdate counts. Setting End
 * stops the pushing force, while input and turning continue.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(Rigidbody))]
public class PlayerControlTPS : MonoBehaviour {

	[SerializeField] Transform _rotate;
	[SerializeField] float _speed = 1.5f;
	[SerializeField] float _acceleration = 100;
	[SerializeField] float _jumpForce = 10.0f;
	[SerializeField] float _jumpDistance = 1.2f;
	Vector3 _direction;
	float _h, _v;
	int _layerMask;
	Rigidbody _body;
	float _rotationY;
	float _rotationX;
	float _currTime;
	float _maxTime = 2;
	Animator _animation;
	bool _run;
	bool _jump;
	bool _time = true;
	[SerializeField] bool _end;

	// Use this for initialization
	void Start () {
		_end = false;
		_animation = GetComponent<Animator> ();
		_body = GetComponent<Rigidbody> ();
		_body.freezeRotation = true;
		gameObject.tag = "Player";
		// Parsed as (1 << layer) | 4. Once inverted, the ground ray can hit every layer except the
		// player's own and layer 2.
		_layerMask = 1 << gameObject.layer | 4;
		_layerMask = ~_layerMask;
	}
	
	void FixedUpdate () {
		_animation.SetBool ("Run", _run);
		_animation.SetBool ("Jump", _jump);
		
		if (_time == false) {
			_jump = false;
			_currTime += Time.deltaTime;
		}
		else {
			_currTime = _maxTime;
		}
	}
	bool GetJump(){
		bool grounded = false;
		RaycastHit hit;
		Ray ray = new Ray (transform.position, Vector3.down);
		if (Physics.Raycast (ray, out hit, _jumpDistance, _layerMask)) {
			grounded = true;
		}
		return grounded ;
	}
	void Update () {
		if (_end == false) {
			// The force is scaled by mass so acceleration doesn't depend on it. It uses the
			// direction read on the previous frame, since input is read further down.
			_body.AddForce (_direction.normalized * _acceleration * _body.mass * _speed);
        
			// Each axis is clamped on its own: an x of -2 becomes -1.5. A diagonal can therefore
			// still reach about 2.1.
			if (Mathf.Abs (_body.velocity.x) > _speed) {
				_body.velocity = new Vector3 (Mathf.Sign (_body.velocity.x) * _speed, _body.velocity.y, _body.velocity.z);
			}
			if (Mathf.Abs (_body.velocity.z) > _speed) {
				_body.velocity = new Vector3 (_body.velocity.x, _body.velocity.y, Mathf.Sign (_body.velocity.z) * _speed);
			}
		}
		
		_h = CnControls.CnInputManager.GetAxis ("Horizontal");
		_v = CnControls.CnInputManager.GetAxis ("Vertical");
		_direction = new Vector3 (_h, 0, _v);

		_direction = Camera.main.transform.TransformDirection (_direction);
		_direction = new Vector3 (_direction.x, 0, _direction.z );


		if (Mathf.Abs (_v) > 0 || Mathf.Abs(_h) > 0)
		{
			if(_jump == false){
				_run = true;
			}
			_rotate.rotation = Quaternion.Lerp (_rotate.rotation,Quaternion.LookRotation(_direction),10.0f*Time.deltaTime);
		}
		else
		{
			_run = false;
		}
		Debug.DrawRay(transform.position, Vector3.down * _jumpDistance, Color.red);
	}
	public void Jump(){
		// Until the first jump, _time stays true and FixedUpdate holds _currTime at 2, so jumping
		// is allowed. After that, _currTime must count back up to 2 seconds.
		if (_currTime >= _maxTime) {
			_jump = true;
			// The Vector2 becomes a Vector3 with z 0, so horizontal motion is cancelled by the
			// jump.
			_body.velocity = new Vector2 (0, _jumpForce);
			_currTime = 0;
			_time = false;
		}
	}
	public void UP(){
		if (_animation.enabled == false) {
		}
	}
	public bool End{
		get{
			return _end;
		}
		set{
			_end = value;
		}
	}
}
