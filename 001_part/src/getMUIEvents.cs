/*
 * An on-screen touch control bound to one command. Touch began, over, moved and exit events raise
 * its renderer alpha to 1 or drop it back to the dimmed value. Action commands are forwarded to
 * the player object with SendMessage or BroadcastMessage. Rotate and joystick commands instead
 * write input values into fields, from fixed values, device tilt or the knob's offset from its
 * rest position. The player object is found by tag, and every handler looks it up again when its
 * tag is "Remote". On exit the current command's value is reset to 0 and stored in PlayerPrefs.
 */
using UnityEngine;

public class getMUIEvents : MonoBehaviour
{
	/// <summary>
	/// Chooses which switch branch runs in every touch handler.
	/// </summary>
	public MUICommand				_MUICommand;
	public MUICommandButtType		_MUICommandButtType;

	/// <summary>
	/// Input values. Rotate-left and rotate-up get -1 and +1, or a tilt value, while touched. The
	/// joystick writes moveBack and moveRight. Exit resets the current command's field to 0 and
	/// stores it in PlayerPrefs under the field's own name.
	/// </summary>
	private	float					isOVER_moveLeft_button;
	public	float					isOVER_moveRight_button;
	private	float					isOVER_moveForward_button;
	public	float					isOVER_moveBack_button;
	public	float					isOVER_cameraRotateLeft_button;
	private	float					isOVER_cameraRotateRight_button;
	public	float					isOVER_cameraRotateUP_button;
	private float					isOVER_cameraRotateDown_button;
	private float					isOVER_genericTouchOver_button;
	private float					isOVER_shoot_button;

	/// <summary>
	/// Receives the action messages. When null it is looked up by PlayerTAG, and it is replaced by
	/// a new lookup whenever its tag is "Remote".
	/// </summary>
	public GameObject playerMoveController;
	public string PlayerTAG = "Player";
	public bool doLog = true;
	/// <summary>
	/// Alpha used while the control is not touched. Touched states use 1.
	/// </summary>
	public float disabledAlphaValue = 0.2f;
	
	/// <summary>
	/// When true, rotate values come from tilt and exit leaves the move and rotate fields
	/// unchanged. Start only enables the renderer when this is false.
	/// </summary>
	public bool useAccelerationToMove;
	private Vector3 _acceleration;
	/// <summary>
	/// Dead zone on the joystick's camera-local x offset. Past it, x becomes plus or minus
	/// joystickHorizRotationSpeed; inside it, x becomes 0.
	/// </summary>
	public float joystickHorizSensibility = 0.3f;
	public float joystickHorizRotationSpeed = 0.1f;
	public bool joyStickInvertForwardDirection;
    public bool joystickOnlyForwardBackward;
	public bool canUseAcceleration;
	/// <summary>
	/// Added to tilt y. Start overwrites it from the "tiltFactorValue" preference, or with 0.5, so
	/// the inspector value does not survive Start.
	/// </summary>
	public float accelerationDeviceInclinationVerticalFactor = 0.4f;

	private Camera muiCamera;
	/// <summary>
	/// Rest position of the control. The joystick measures its offset from here and snaps back here
	/// on release.
	/// </summary>
	private Vector3 buttonStartPosition;
	/// <summary>
	/// Stays false until Update finds a player. It is never set back to false, so Update stops
	/// searching after the first hit.
	/// </summary>
	private bool gotPlayer;


	void Start ()
	{
		if(PlayerPrefs.HasKey("tiltFactorValue"))
		{
			accelerationDeviceInclinationVerticalFactor = PlayerPrefs.GetFloat("tiltFactorValue");
		}
		else
		{
			accelerationDeviceInclinationVerticalFactor = 0.5f;
		}

		buttonStartPosition = transform.position;
		// The camera is found by object name. ScreenToWorldPoint on it maps touch positions into
		// the control's space.
		muiCamera = GameObject.Find("MUI_Camera").GetComponent<Camera>() as Camera;
		if(muiCamera == null)
		{
			Debug.LogError("MUI_Camera component not found!");
		}
		if(doLog)					Debug.Log("buttonStartPosition : " + buttonStartPosition + " ScreenToWorldPoint transform : " + muiCamera.ScreenToWorldPoint(transform.position));
		
		if(playerMoveController == null)
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
		}
		if(playerMoveController == null)
		{
			gotPlayer = false;
		}

		// Keeps the colour's RGB and starts the control dimmed.
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, disabledAlphaValue);
		if(!useAccelerationToMove)
		{
			renderer.enabled = true;
		}

		// Every 2 seconds, after a 2 second delay, swaps a "Remote"-tagged player for the object
		// tagged PlayerTAG.
		InvokeRepeating("checkPlayerTAG", 2, 2);
	}

	void checkPlayerTAG()
	{
		if(playerMoveController != null && playerMoveController.tag == "Remote")
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			Debug.Log ("Changed TAG**************************");
		}
	}

	void Update ()
	{
		if(!gotPlayer)
		{
			if(playerMoveController == null)
			{
				playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			}
			if(playerMoveController != null)
			{
				gotPlayer = true;
				Debug.Log ("gotPlayer");
			}
		}
	}

	/// <summary>
	/// Brightens the control, then sets values only for rotate-left and rotate-up; other commands
	/// do nothing here. With tilt, rotate-up is the negated shifted y. For example, with factor 0.5
	/// and raw y -0.8, _acceleration.y is -0.3, giving 0.3.
	/// </summary>
	public void	_OnMouseOverMOBILE()
	{

		// The catch only logs a failed colour change, so the switch below still runs.
		try
		{
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1f);
			if(doLog)	Debug.Log("OnMouseOverMOBILE : " + _MUICommand);
		}
		catch
		{
			
			Debug.Log("CATCH on _OnMouseOverMOBILE");
		}

		switch(_MUICommand)
		{
			
			case MUICommand.camera_RotateLeft:
				if(useAccelerationToMove)
				{
					isOVER_cameraRotateLeft_button = _acceleration.x;
				}
				else
				{
					isOVER_cameraRotateLeft_button = -1;
				}
				break;

				
			case MUICommand.camera_RotateUp:
				
				if(useAccelerationToMove)
				{
					isOVER_cameraRotateUP_button = -_acceleration.y;
				}
				else
				{
					isOVER_cameraRotateUP_button = 1;
				}
				break;
				
		}
	}
	/// <summary>
	/// Shifts y by the tilt factor and reuses the over path, so each tilt sample refreshes the
	/// rotate values.
	/// </summary>
	public void gotAccelerationData(Vector3 accel)
	{
		_acceleration = new Vector3(accel.x, accel.y + accelerationDeviceInclinationVerticalFactor, accel.z);
		if(doLog)	Debug.Log("_acceleration : " + _acceleration.y);

		_OnMouseOverMOBILE();
	}

	/// <summary>
	/// Dims the control and clears the current command's value. Move and rotate values are cleared
	/// only when not tilt-driven, so tilt keeps the last sample. The two shoot entries are always
	/// cleared.
	/// </summary>
	public void _OnMouseExitMOBILE()
	{
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, disabledAlphaValue);
		if(doLog)	Debug.Log("OnMouseExitMOBILE : " + _MUICommand);
	
		switch(_MUICommand)
		{
			
			case MUICommand.moveLeft:
				if(!useAccelerationToMove)
				{
					isOVER_moveLeft_button = 0;
					PlayerPrefs.SetFloat("isOVER_moveLeft_button", isOVER_moveLeft_button);
				}
				break;

			case MUICommand.moveRight:
				if(!useAccelerationToMove)
				{
					isOVER_moveRight_button = 0;
					PlayerPrefs.SetFloat("isOVER_moveRight_button", isOVER_moveRight_button);
				}
				break;
				
			case MUICommand.moveForward:
				if(!useAccelerationToMove)
				{
					isOVER_moveForward_button = 0;
					PlayerPrefs.SetFloat("isOVER_moveForward_button", isOVER_moveForward_button);
				}
				break;
				
			case MUICommand.moveBack:
				if(!useAccelerationToMove)
				{
					isOVER_moveBack_button = 0;
					PlayerPrefs.SetFloat("isOVER_moveBack_button", isOVER_moveBack_button);
				}
				break;
				
			case MUICommand.camera_RotateLeft:
				
				if(!useAccelerationToMove)
				{
					isOVER_cameraRotateLeft_button = 0;
					PlayerPrefs.SetFloat("isOVER_cameraRotateLeft_button", isOVER_cameraRotateLeft_button);
				}
				break;
			
			case MUICommand.camera_RotateRight:
				
				if(!useAccelerationToMove)
				{
					isOVER_cameraRotateRight_button = 0;
					PlayerPrefs.SetFloat("isOVER_cameraRotateRight_button", isOVER_cameraRotateRight_button);
				}
				break;
				
			case MUICommand.camera_RotateUp:
				
				if(!useAccelerationToMove)
				{
					isOVER_cameraRotateUP_button = 0;
					PlayerPrefs.SetFloat("isOVER_cameraRotateUP_button", isOVER_cameraRotateUP_button);
				}
				break;
				
			case MUICommand.camera_RotateDown:
				
				if(!useAccelerationToMove)
				{
					isOVER_cameraRotateDown_button = 0;
					PlayerPrefs.SetFloat("isOVER_cameraRotateDown_button", isOVER_cameraRotateDown_button);
				}
				break;

			case MUICommand.shootAutomatic:
				
				isOVER_shoot_button = 0;
				PlayerPrefs.SetFloat("isOVER_shoot_button", isOVER_shoot_button);
				break;
			case MUICommand.genericTouchOver:
				isOVER_genericTouchOver_button = 0;
				PlayerPrefs.SetFloat("isOVER_genericTouchOver_button", isOVER_genericTouchOver_button);
				break;
				
			// Pairs with the MUI_Shoot broadcast in OnBeganMOBILE.
			case MUICommand.shoot:
				if(playerMoveController != null) 
				{
					playerMoveController.BroadcastMessage("MUI_ShootEXIT", SendMessageOptions.DontRequireReceiver);
				}
				break;
				
			// Clears both joystick axes in memory only. Their PlayerPrefs entries are written by
			// onMouseUPMobile, which OnMouseExitMOBILE calls right after this method.
			case MUICommand.moveJoystick:
					isOVER_moveBack_button = 0;
					isOVER_moveRight_button = 0;
				break;
				
		}
	}

	/// <summary>
	/// The first try swaps a "Remote" player for the PlayerTAG object. The second brightens the
	/// control and sends the action. SendMessage reaches only the player object, while
	/// BroadcastMessage also reaches its children. DontRequireReceiver suppresses the error when
	/// nothing handles the message. With a null player the send throws, and the catch logs it.
	/// </summary>
	public void OnBeganMOBILE()
	{

		try
		{
			if(playerMoveController != null && playerMoveController.tag == "Remote")
			{
				playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			}
		}
		catch
		{
			Debug.Log ("[CATCH] *** CHANGED ********** [getMUIEvent][OnBeganMOBILE]");
		}

		try
		{
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1f);

			if(doLog)	Debug.Log("OnBeganMOBILE : " + _MUICommand);
			
			switch(_MUICommand)
			{
			case MUICommand.jump:
				playerMoveController.SendMessage("MUI_Jump", SendMessageOptions.DontRequireReceiver);
				break;
			case MUICommand.crounch:
				playerMoveController.SendMessage("MUI_Crounch", SendMessageOptions.DontRequireReceiver);
				break;
			case MUICommand.prone:
				playerMoveController.SendMessage("MUI_prone", SendMessageOptions.DontRequireReceiver);
				break;
			case MUICommand.shoot:
				playerMoveController.BroadcastMessage("MUI_Shoot", SendMessageOptions.DontRequireReceiver);
				break;
				
			case MUICommand.changeWeapon:
				playerMoveController.BroadcastMessage("MUI_ChangeWeapon", SendMessageOptions.DontRequireReceiver);
				break;

			case MUICommand.aim:
				playerMoveController.BroadcastMessage("MUI_aim", SendMessageOptions.DontRequireReceiver);
				break;

			}
		}
		catch
		{
			Debug.Log ("[CATCH] *** 2 ********** [getMUIEvent][OnBeganMOBILE]");
		}
	}

	/// <summary>
	/// Returns before any value update when there is no player object. touchNum is not used.
	/// </summary>
	public void OnMouseOverMOBILE(int touchNum)
	{
		if(playerMoveController == null) return;

		if(playerMoveController.tag == "Remote")
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			if(playerMoveController != null)
			{
				Debug.Log ("CHANGED ********** [getMUIEvent][OnBeganMOBILE] " + playerMoveController.tag + " - " + playerMoveController.name);
			}
		}
		
		_OnMouseOverMOBILE();
	}
	
	
	/// <summary>
	/// Clears the values first, then dims again and recenters the joystick through onMouseUPMobile.
	/// </summary>
	void OnMouseExitMOBILE(int touchNum)
	{
		_OnMouseExitMOBILE();
		
		onMouseUPMobile();
	}
	
	/// <summary>
	/// Returns without sending an action when the "Remote" re-lookup finds no player.
	/// </summary>
	void OnMouseBeganMOBILE(int touchNum)
	{
		if(playerMoveController == null) return;

		if(playerMoveController.tag == "Remote")
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			if(playerMoveController == null) return;
			Debug.Log ("CHANGED ********** [getMUIEvent][OnBeganMOBILE] " + playerMoveController.tag + " - " + playerMoveController.name);
		}
		
		OnBeganMOBILE();
	}
	
	/// <summary>
	/// Only the joystick command reacts to movement, and only when not tilt-driven.
	/// </summary>
	void OnMouseMovedMOBILE(int touchNum)
	{
		if(playerMoveController == null) return;
		if(playerMoveController.tag == "Remote")
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			if(playerMoveController != null)
			{
				Debug.Log ("CHANGED ********** [getMUIEvent][OnBeganMOBILE] " + playerMoveController.tag + " - " + playerMoveController.name);
			}
		}
		
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1f);

		switch(_MUICommand)
		{
		case MUICommand.moveJoystick:
			if(!useAccelerationToMove)
			{
				// Uses Input.mousePosition rather than the touch identified by touchNum.
				Vector3 temp = muiCamera.ScreenToWorldPoint(Input.mousePosition);
                if (joystickOnlyForwardBackward)
                {
                    // The knob follows only touch number 1. In forward/backward mode it keeps its
                    // x and moves only vertically.
                    if (touchNum == 1)
                    {
                        gameObject.transform.position = new Vector3(transform.position.x, temp.y, transform.position.z);
                    }
                }
                else
                {
                    if (touchNum == 1)
                    {
                        gameObject.transform.position = new Vector3(temp.x, temp.y, transform.position.z);
                    }
                }
                
				// The screen offset's x and y become x and z, are turned into camera-local
				// directions, and lose any y component.
				Vector3 velocity = muiCamera.transform.InverseTransformDirection(new Vector3((temp.x - buttonStartPosition.x), 0, (temp.y - buttonStartPosition.y)));
				velocity.y = 0;
				
				// Only the sign of z is kept. Example: a local offset of (0.5, 0, 0.2) gives z 1,
				// and since 0.5 exceeds 0.3 it gives x 0.1 with the default settings.
				if(velocity.z > 0)
				{
					velocity = new Vector3(velocity.x, velocity.y, 1);
				}
				else if(velocity.z < 0)
				{
					velocity = new Vector3(velocity.x, velocity.y, -1);
				}
				else
				{
					velocity = new Vector3(velocity.x, velocity.y, 0);
				}
				
				if(velocity.x > joystickHorizSensibility)
				{
					velocity = new Vector3(joystickHorizRotationSpeed, velocity.y, velocity.z);
				}
				else if(velocity.x < -joystickHorizSensibility)
				{
					velocity = new Vector3(-joystickHorizRotationSpeed, velocity.y, velocity.z);
				}
				else
				{
					velocity = new Vector3(0, velocity.y, velocity.z);
				}
				
				// Flips the forward value so dragging up can mean backward.
				if(joyStickInvertForwardDirection)
				{
					isOVER_moveBack_button = -velocity.z;
				}
				else
				{
					isOVER_moveBack_button = velocity.z;
				}
				// Becomes plus or minus the rotation speed, or 0 inside the dead zone.
				isOVER_moveRight_button = velocity.x;
			}
			break;
			
		}
	}


	/// <summary>
	/// Re-resolves the player when it is null or "Remote", dims the control, and for the joystick
	/// snaps the knob back to its start position. The joystick's stored axis values are zeroed only
	/// when not tilt-driven.
	/// </summary>
	void onMouseUPMobile()
	{
		
		if(playerMoveController == null) 
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
		}
		else if(playerMoveController.tag == "Remote")
		{
			playerMoveController = GameObject.FindGameObjectWithTag(PlayerTAG);
			if(playerMoveController != null)
			{
				Debug.Log ("CHANGED ********** [getMUIEvent][OnBeganMOBILE] " + playerMoveController.tag + " - " + playerMoveController.name);
			}
		}

		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, disabledAlphaValue);
		switch(_MUICommand)
		{
		
		case MUICommand.moveJoystick:
			gameObject.transform.position = buttonStartPosition;
			
			if(!useAccelerationToMove)
			{
				if(doLog)	Debug.Log("onMouseUPMobile");
				
				PlayerPrefs.SetFloat("isOVER_moveBack_button", 0f);
				PlayerPrefs.SetFloat("isOVER_moveRight_button", 0f);
			}
			break;
		}
	}

	/// <summary>
	/// Each instance's command. Some members have branches in only some handlers; for example, move
	/// commands are handled only on exit.
	/// </summary>
	public enum MUICommand
	{
		moveForward,
		moveBack,
		moveLeft,
		moveRight,
		camera_RotateUp,
		camera_RotateDown,
		camera_RotateRight,
		camera_RotateLeft,
		jump,
		crounch,
		shoot,
		shootAutomatic,
		changeWeapon,
		genericTouchOver,
		moveJoystick,
		aim,
		prone
	}
	
	public enum MUICommandButtType
	{
		tapOver,
		stationaryOver,
		moveOver
	}
}
