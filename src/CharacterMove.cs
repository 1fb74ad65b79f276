/*
 * Drives a 2D character through CharacterController2D. Update samples the arrow keys into flags,
 * and public methods let UI buttons set the same flags. FixedUpdate turns the flags into velocity,
 * facing, animation and one move call. The jump flag stays set until a physics step consumes it.
 * Gravity tables launch the character by overriding jumpHeight until ResetJumpHeight restores it.
 */
using UnityEngine;
public class CharacterMove : MonoBehaviour
{
	[HideInInspector]
	private float normalizedHorizontalSpeed = 0;
	public float gravity = -25f;
	public float runSpeed = 8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	public float jumpHeight = 3f;
	private CharacterController2D _controller;
	private Animator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;

	private bool _right;
	private bool _left;
	private bool _up;
		
	/// <summary>
	/// Holds the Inspector value of jumpHeight, captured in Awake, for ResetJumpHeight.
	/// </summary>
	private float jumpHeightStart;

	void Awake()
	{
		_animator = GetComponent<Animator>();
		_controller = GetComponent<CharacterController2D>();
		jumpHeightStart = jumpHeight;
	}
	
	void Update()
	{
		// OR-ed so that a tap landing between physics steps survives until FixedUpdate clears it.
		_up = _up || Input.GetKeyDown(KeyCode.UpArrow);
		_right = Input.GetKey(KeyCode.RightArrow);
		_left = Input.GetKey(KeyCode.LeftArrow);
	}

	public void MoveLeft()
	{
		_left = true;
	}

	public void MoveLeftUp()
	{
		_left = false;
	}

	public void MoveRight()
	{
		_right = true;
	}

	public void MoveRightUp()
	{
		_right = false;
	}

	public void Jump()
	{
		_up = true;
	}

	public void JumpUp()
	{
		_up = false;
	}

	public void GravityTableUp(float force)
	{
		// Sets the controller's below-collision flag and latches a jump whose height is the
		// table's force; with force 100 and gravity -25 the launch speed is sqrt(5000), about
		// 70.7.
		_controller.collisionState.below = true;
		_up = true;
		jumpHeight = force;
	}

	public void ResetJumpHeight()
	{
		jumpHeight = jumpHeightStart;
	}

	void FixedUpdate()
	{
		// Starts from the controller's current velocity; when grounded, y is zeroed so gravity
		// does not build up while standing.
		_velocity = _controller.velocity;

		if (_controller.isGrounded)
		{
			_velocity.y = 0;
		}

		if (_right)
		{
			normalizedHorizontalSpeed = 1;
			if (transform.localScale.x < 0f)
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

			if (_controller.isGrounded)
				_animator.Play(Animator.StringToHash("Run"));

		}
		else if (_left)
		{
			normalizedHorizontalSpeed = -1;
			if (transform.localScale.x > 0f)
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

			if (_controller.isGrounded)
				_animator.Play(Animator.StringToHash("Run"));
		}
		else
		{
			normalizedHorizontalSpeed = 0;
			if (_controller.isGrounded)
				_animator.Play(Animator.StringToHash("Idle"));
		}

		// we can only jump whilst grounded
		if (_controller.isGrounded && _up)
		{
			// This is the speed that reaches jumpHeight under this gravity: 3 and -25 give
			// sqrt(150), about 12.2.
			_velocity.y = Mathf.Sqrt(2f * jumpHeight * -gravity);
			_animator.Play(Animator.StringToHash("Jump"));
		}
		// apply horizontal speed smoothing it
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		// Eases x toward plus or minus runSpeed; at a 0.02 s step, ground damping 20 closes 40% of
		// the gap per step and air damping 5 closes 10%.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.fixedDeltaTime * smoothedMovementFactor);
	
		// apply gravity before moving
		_velocity.y += gravity * Time.fixedDeltaTime;

		_controller.move(_velocity * Time.fixedDeltaTime);

		_up = false;
	}
}
