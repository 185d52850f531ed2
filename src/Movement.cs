/*
 * Drives a 2D rigidbody from direction strings. A horizontal move sets x velocity to SPEED within
 * the maxLeftMovement to maxRightMovement bounds and flips the object by yaw. A jump adds an
 * upward force, and any other string stops horizontal motion. The run animation flag is raised on
 * every call and cleared on a jump or a stop.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	public const string MOVE_RIGHT 	= "MoveRight";
	public const string MOVE_LEFT 	= "MoveLeft";
	public const string JUMP  		= "Jump";
	public const string STOP  		= "Stop";

	private Animator _animator;
	private Rigidbody2D _rigidBody;
	private float _currentFaceAngle;
	/// <summary>
	/// Never assigned, so it keeps the float default 0: facing right means yaw 0 and facing left
	/// means yaw 180.
	/// </summary>
	private float _FaceRight;
	public string defaultAnimation = "Run";
	public int SPEED = 5;
	public float jumpPower = 200.0f;
	public float maxRightMovement;
	public float maxLeftMovement;
	private float _FaceLeft = 180;

	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator>();
		_rigidBody = GetComponent<Rigidbody2D>();
	}

	public void move(string direction)
	{
		_currentFaceAngle = transform.eulerAngles.y;
		_animator.SetBool(defaultAnimation, true);		
		
		switch(direction)
		{
			case MOVE_RIGHT:
				if (gameObject.transform.position.x < maxRightMovement) {
					_rigidBody.velocity = new Vector2(SPEED, _rigidBody.velocity.y);
					// The flip happens only when the object currently faces left, so repeated
					// right moves don't reset the rotation each frame.
					if( Mathf.Approximately( _currentFaceAngle, _FaceLeft) ){
						transform.eulerAngles = new Vector2(0, _FaceRight);
						dontFlipTheName(MOVE_RIGHT);
					}
				}
				break;
			case MOVE_LEFT:
				if (gameObject.transform.position.x > maxLeftMovement) {
					_rigidBody.velocity = new Vector2((SPEED *-1), _rigidBody.velocity.y);
					if ( Mathf.Approximately( _currentFaceAngle, _FaceRight) ){
						transform.eulerAngles = new Vector2(0, _FaceLeft);
						dontFlipTheName(MOVE_LEFT);
					}
				}
				break;
			case JUMP:
				_animator.SetBool(defaultAnimation, false);
				// The force is (0, 30) scaled by jumpPower; with the default of 200 that is 6000
				// upward.
				_rigidBody.AddForce(new Vector2(0,30) * jumpPower);
				break;
			default:
				_rigidBody.velocity = new Vector2(0, _rigidBody.velocity.y);
				if (_animator.GetBool(defaultAnimation)) {
					_animator.SetBool(defaultAnimation, false);
				}
				break;
		}
	}

	private void dontFlipTheName(string moveDirection)
	{
		Transform[] childTransforms = GetComponentsInChildren<Transform>();
		
		if( childTransforms != null)
		{
			// Index 0 of GetComponentsInChildren is the object itself, so index 1 is its first
			// child; a child named Name is set back to yaw 0 so it does not turn with the parent.
			Transform firstChild = childTransforms[1];
			if (firstChild.name == "Name") {
				firstChild.transform.eulerAngles = new Vector2(0, _FaceRight);
			}
		}
	}
}
