/*
 * Toggles crouching from a touch on this button or, off mobile, the Crouch input. Each toggle
 * flips O_CrouchControl, swaps the active motor through FPS_Events and changes this object's
 * material; a motor-change listener remembers the last non-crouch motor for standing to restore.
 */
using System;
using UnityEngine;

public class Btn_Crouch : MonoBehaviour
{
    [Serializable]
    public class CrouchButton
    {
        public Material crouchingGraphic;
        public Material standingGraphic;
    }

    private O_CharacterMotor previousMotor;
    private bool isComputerControlled;
	private Renderer rend;
	private MeshRenderer meshRend;
	
	public CrouchButton crouchBtn = new CrouchButton();
    public FPS_Input.Button btnInfo = new FPS_Input.Button();
    public O_CrouchControl crouchControl = new O_CrouchControl();
    public O_CharacterMotor crouchMotor = new O_CharacterMotor();
	
	void Awake()
	{
        isComputerControlled = !(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);

        // Delegates are set in Awake, which runs before OnEnable hands btnInfo to FPS_Input.
        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;

		rend = gameObject.renderer;
	}

	void Update()
    {
        // Runs every frame, independent of whether crouch was toggled.
        crouchControl.UpdateCrouch();

        if (isComputerControlled && Input.GetButtonDown("Crouch")) 
        { 
            SwitchCrouch(); 
        }
    }
	void OnTouchDown(Touch touch)
    {
        SwitchCrouch();
    }

    void OnTouchHold(Touch touch)
    {

    }

    void OnTouchUp(Touch touch)
    {

    }

    private void SwitchCrouch()
    {
        crouchControl.SwitchCrouch();

        if (crouchControl.isCrouching)
        {
            FPS_Events.ChangeCharacterMotor(crouchMotor);
			// Clears the newly active motor's move direction so it starts without carried-over
			// input.
			crouchMotor.inputMoveDirection = Vector3.zero;
			rend.material = crouchBtn.crouchingGraphic;
        }
        else
        {
            FPS_Events.ChangeCharacterMotor(previousMotor);
			previousMotor.inputMoveDirection = Vector3.zero;
			rend.material = crouchBtn.standingGraphic;
        }
    }

    void OnChangeCharacterMotor(O_CharacterMotor motor)
    {
        // Ignoring crouchMotor keeps previousMotor on the motor to return to when standing.
        if(motor != crouchMotor) { previousMotor = motor; }
    }

    void OnEnable()
    {
        FPS_Input.AddButton(btnInfo);
        FPS_Events.OnChangeCharacterMotor += OnChangeCharacterMotor;
    }

    void OnDisable()
    {
        FPS_Input.RemoveButton(btnInfo);
        FPS_Events.OnChangeCharacterMotor -= OnChangeCharacterMotor;
    }
}
