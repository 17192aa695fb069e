/*
 * Turns player input into movement, look rotation, firing, jumping and crouching for a character
 * moved by M_CharacterMotor and a CharacterController. Each Update reads either keyboard and mouse
 * or touches, depending on controls, sends them through MoveCharacter and CameraControls, and then
 * passes the controller's velocity to the current gun and the camera component. Touch handling
 * keeps one finger id per on-screen control: it is claimed when a touch begins on that control's
 * collider, used while the finger moves or rests, and released when it ends. Awake caches the
 * components every other method uses, and Start then calls EnableFPS to pick the weapon and show
 * or hide the on-screen buttons.
 */
using UnityEngine;

[RequireComponent (typeof(M_CharacterMotor))]
[RequireComponent (typeof(CharacterController))]
public class M_AgentControl : MonoBehaviour
{
    public enum StateOfAgent{
        Playable,
        Disabled,
        Dead
    }

    /// <summary>
    /// Chooses the input path in Update. EnableFPS forces Mobile on iPhone and Android whatever the
    /// Inspector says.
    /// </summary>
    public enum ControlType{
        Computer,
        Mobile
    }

    //Variables
    public float radiusForDPad = 100;

    /// <summary>
    /// Touch rotation divides the finger's pixel delta by this value times the screen's size
    /// relative to 960x640, so a larger value turns more slowly.
    /// </summary>
    public float rotatePlayerDivider = 3f;
    /// <summary>
    /// Multiplies the raw mouse axis in KeyboardInput.
    /// </summary>
    public float sensitivityX = 15;
    public float sensitivityY = 15;
    public float minimumX = -360;
    public float maximumX = 360;
    /// <summary>
    /// Limits, in degrees, for the accumulated pitch in rotationY.
    /// </summary>
    public float minimumY = -60;
    public float maximumY = 60;

    /// <summary>
    /// A value of 1111 means no finger holds this control. A beginning touch claims a control only
    /// while it still holds 1111, so a second finger on the same control is ignored.
    /// </summary>
    private int finger_dPad = 1111;
    private int finger_fireBtn = 1111;
    private int finger_rotateControls = 1111;
    private int finger_jumpBtn = 1111;

    public Collider fireBtn;
    public Collider dPad;
    public Transform joystickGraphic;
    public Collider switchWeaponsBtn;
    public Collider jumpBtn;
    public Collider sprintBtn;
    public Collider crouchBtn;
    public Camera guiCam;
    public Transform camObj;
    public Transform mainObj;

    /// <summary>
    /// Accumulated pitch in degrees, kept between minimumY and maximumY.
    /// </summary>
    private float rotationY = 0;

    //Reused Components//
    private CharacterController contr;
    private GameObject obj;
    private Transform trans;
    private M_CharacterMotor motor;
    /// <summary>
    /// Filled once in Awake. Its order is the order SwitchWeapon cycles through, and currentGunNum
    /// indexes into it.
    /// </summary>
    private M_GenericGun[] gunsList;
    private M_GenericGun currentGun;
    private int currentGunNum;
    private M_GenericCamera camComp;

    public ControlType controls;

    //DPAD
    Vector2 dPadDown;

    //FireButton
    Vector2 firePadDown;

    //Crouch Variables
    private bool isCrouching;

    private M_CrouchControl crouchComp;
    /// <summary>
    /// Caches the components other methods rely on. Start calls EnableFPS only after this has run.
    /// </summary>
    void Awake()
    {
        obj = gameObject;
        trans = transform;
        contr = obj.GetComponent<CharacterController>();
        gunsList = obj.GetComponentsInChildren<M_GenericGun>();
        motor = obj.GetComponent<M_CharacterMotor>();
        camComp = obj.GetComponentInChildren<M_GenericCamera>();
        crouchComp = obj.GetComponentInChildren<M_CrouchControl>();
    }

    void Start ()
    {
        EnableFPS();
    }

    void Update ()
    {
        if (controls == ControlType.Computer){
            KeyboardInput();
        }else {
            FingerInput();
        }
        // Runs after either input path, so the gun and camera get the current velocity every frame
        // in both modes.
        ControllerVelocityUpdate();
    }

    private void KeyboardInput(){
        Vector3 moveVector = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
        MoveCharacter(moveVector);
        // Written every frame, so the motor's jump flag is true exactly while the button is held.
        motor.inputJump = Input.GetButton("Jump");

        float xRot = Input.GetAxis("Mouse X") * sensitivityX;
        float yRot = Input.GetAxis("Mouse Y") * sensitivityY;
        CameraControls(xRot,yRot);

        // The mouse fires only on the frame the button goes down, while a held fire touch fires
        // every frame.
        if (Input.GetMouseButtonDown(0)){
            FireWeapon();
        }
        if (Input.GetMouseButton(0)){
        }
        if (Input.GetMouseButtonUp(0)){
        }

        // Each press of C toggles crouch. Standing back up can be refused (see Crouch).
        if (Input.GetKeyDown(KeyCode.C)){
            Crouch ();
        }
    }

    /// <summary>
    /// Routes each touch by phase. A touch that begins decides which control its finger drives.
    /// Later phases act only when the finger id matches a stored slot, so a finger keeps its role
    /// even after it slides off the collider.
    /// </summary>
    private void FingerInput(){
        //Handling
        foreach (Touch touch in Input.touches){
            //WHEN TOUCH STARTS
            if (touch.phase == TouchPhase.Began){
                RaycastHit hit;
                // Casts from guiCam through the touch point as far as its far clip plane. The
                // collider that is hit picks the control. A touch that hits nothing is handled by
                // the else branch below.
                if (Physics.Raycast(guiCam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,0)), out hit, guiCam.far)){
                    if (hit.collider == fireBtn && finger_fireBtn == 1111){
                        finger_fireBtn = touch.fingerId;
                    }

                    if (hit.collider == dPad && finger_dPad == 1111){
                        finger_dPad = touch.fingerId;

                        // The joystick origin is where the finger landed, not the pad's centre, so
                        // movement is measured from the first contact.
                        dPadDown = touch.position;

                        // A z of 50 places the joystick graphic 50 units in front of the GUI
                        // camera at the finger's position.
                        joystickGraphic.position = guiCam.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,50));

                        joystickGraphic.gameObject.SetActive(true);
                        joystickGraphic.gameObject.renderer.enabled = true;
                    }

                    if (hit.collider == jumpBtn && finger_jumpBtn == 1111){
                        finger_jumpBtn = touch.fingerId;
                        motor.inputJump = true;
                    }

                    // Crouch toggles on every touch that begins on it. No finger is tracked, so
                    // holding the touch does nothing more.
                    if (hit.collider == crouchBtn){
                        Crouch ();
                    }
                }
                else {
                    // Touches that miss every control turn the view. Only the first such finger is
                    // claimed.
                    if (finger_rotateControls == 1111){
                        finger_rotateControls = touch.fingerId;
                    }
                }
            }

            //WHEN TOUCH IS HELD OR MOVING
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
                if (touch.fingerId == finger_fireBtn){
                    FireWeapon();
                }
                if (touch.fingerId == finger_dPad){
                     // Example with radiusForDPad 100 and the finger 50 px right of and 150 px
                     // above the origin: (0.5, 0, 1.5), clamped to (0.5, 0, 1). MoveCharacter then
                     // caps its length at 1.
                     MoveCharacter(new Vector3(Mathf.Clamp((touch.position.x - dPadDown.x)/radiusForDPad,-1f,1f),0,Mathf.Clamp((touch.position.y - dPadDown.y)/radiusForDPad,-1f,1f)));

                    joystickGraphic.position = guiCam.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,50));
                }
                if (touch.fingerId == finger_rotateControls){
                    // Example: on a 1920-wide screen with the divider at 3, x is divided by 3*2 =
                    // 6, so a 30 px swipe gives 5 degrees of yaw.
                    CameraControls(touch.deltaPosition.x/(rotatePlayerDivider * (Screen.width/960f)),touch.deltaPosition.y/(rotatePlayerDivider * (Screen.height/640f)));
                }
                if (touch.fingerId == finger_jumpBtn){
                    motor.inputJump = true;
                }
            }

            //WHEN TOUCH HAS ENDED
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
                if (touch.fingerId == finger_fireBtn){
                    finger_fireBtn = 1111;
                }
                if (touch.fingerId == finger_dPad){
                    finger_dPad = 1111;
                    // Zero movement stops the motor's input, and dPadDown is cleared for the next
                    // touch.
                    MoveCharacter(Vector3.zero);
                    dPadDown = Vector3.zero;

                    // Only the renderer is hidden. The object stays active, so the next dPad touch
                    // can reposition it before showing it.
                    joystickGraphic.gameObject.renderer.enabled = false;
                }
                if (touch.fingerId == finger_rotateControls){
                    finger_rotateControls = 1111;
                    // Sends a zero rotation vector so the gun and camera components stop receiving
                    // the last swipe's delta.
                    CameraControls(0,0);
                }
                if (touch.fingerId == finger_jumpBtn){
                    finger_jumpBtn = 1111;
                    motor.inputJump = false;
                }
            }
        }
    }

    //THESE 3 FUNCTIONS ARE CORE FUNCTIONS
    public void FireWeapon(){
        // Depends on currentGun having been set by SwitchWeapon, which EnableFPS calls.
        currentGun.FireWeapon();

        camComp.FireWeapon();
    }

    /// <summary>
    /// Moves to the next gun and wraps past the end. With 3 guns the index goes 1→2→0. Returns the
    /// new index.
    /// </summary>
    public int SwitchWeapon(){
        currentGunNum ++;
        if (currentGunNum >= gunsList.Length){
            currentGunNum = 0;
        }

        currentGun = gunsList[currentGunNum];
        currentGun.EnableWeapon();

        return currentGunNum;
    }

    /// <summary>
    /// An index out of range keeps the current index, and that gun is still enabled again.
    /// </summary>
    public int SwitchWeapon(int weaponNum){
        if (weaponNum < gunsList.Length && weaponNum >= 0){
            currentGunNum = weaponNum;
        }

        currentGun = gunsList[currentGunNum];
        currentGun.EnableWeapon();

        return currentGunNum;
    }

    /// <summary>
    /// Scales the input so its length is at most 1, then squares that length for finer control near
    /// the centre. Example: (0.5,0,0) has magnitude 0.5, which becomes 0.25, giving (0.25,0,0). The
    /// result stays in local space for the gun and camera, and the squared magnitude becomes their
    /// movement speed.
    /// </summary>
    public void MoveCharacter(Vector3 movement){
        Vector3 mV = movement;
        float magnitude = 0;
        if (mV != Vector3.zero){
            magnitude = mV.magnitude;
            mV /= magnitude;
            magnitude = Mathf.Min(1, magnitude);
            magnitude *= magnitude;
            mV *= magnitude;
        }

        // Rotating by the body's orientation turns the local stick direction into a world
        // direction for the motor.
        motor.inputMoveDirection = trans.rotation * mV;

        if (currentGun != null){
            currentGun.InputVectorMove(mV);
            currentGun.MovementSpeed(magnitude);
        }

        if (camComp != null){
            camComp.InputVectorMove(mV);
            camComp.MovementSpeed(magnitude);

        }
    }

    //ROTATE THE OBJECT
    public void CameraControls(float xRot,float yRot){

        //rotate around Y
        trans.Rotate (0,xRot,0);
        //rotate around X

        rotationY += yRot;
        // Yaw turns the whole body, while pitch is summed and clamped. Example: rotationY 55 plus
        // 10 gives 65, which is clamped to 60.
        rotationY = Mathf.Clamp(rotationY,minimumY,maximumY);

        // Holds this frame's raw deltas (pitch, yaw), not the clamped total.
        Vector3 vector = new Vector3(yRot,xRot,0);

        // Negated because a positive X Euler angle tips the camera down, while a positive input
        // should look up.
        camObj.localEulerAngles = new Vector3(-rotationY,0,0);

        if (currentGun != null){
            currentGun.InputVectorRot(vector);
        }

        if (camComp != null){
            camComp.InputVectorRot(vector);
        }

        // The ladder gets the same pitch the camera shows.
        motor.ladder.CamRot = -rotationY;
    }

    public void DisableFPS(){
        if (currentGun != null){
            currentGun.DisableWeapon();
        }

        if (camComp != null){
            camComp.DisableCamera();
        }
    }

    /// <summary>
    /// SwitchWeapon assigns currentGun from the cached index, so this needs Awake to have filled
    /// gunsList.
    /// </summary>
    public void EnableFPS(){
        SwitchWeapon(currentGunNum);

        if (currentGun != null){
            currentGun.EnableWeapon();
        }

        if (camComp != null){
            camComp.EnableCamera(null);
        }

        // The platform check overrides the Inspector choice before the buttons are shown or
        // hidden.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
                                    Application.platform ==  RuntimePlatform.Android){
            controls = ControlType.Mobile;
        }

        // On computer, all on-screen controls are deactivated. On mobile they are shown, but the
        // joystick's renderer stays hidden until the dPad is touched.
        if (controls == ControlType.Computer){
            controls = ControlType.Computer;
            fireBtn.gameObject.SetActive(false);
            dPad.gameObject.SetActive(false);
            joystickGraphic.gameObject.SetActive(false);
            switchWeaponsBtn.gameObject.SetActive(false);
            jumpBtn.gameObject.SetActive(false);
            sprintBtn.gameObject.SetActive(false);
            crouchBtn.gameObject.SetActive(false);
        }else {
            controls = ControlType.Mobile;
            fireBtn.gameObject.SetActive(true);
            dPad.gameObject.SetActive(true);
            joystickGraphic.gameObject.renderer.enabled = false;
            switchWeaponsBtn.gameObject.SetActive(true);
            jumpBtn.gameObject.SetActive(true);
            sprintBtn.gameObject.SetActive(true);
            crouchBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The CharacterController calls this for each collider it touches while moving.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit) {
        if (currentGun != null){
            currentGun.Impact(hit.moveDirection);
        }

        if (camComp != null){
            camComp.Impact(hit.moveDirection);
        }

        // A ladder is recognised only by its object name.
        if(hit.collider.name == "Ladder")
        {
            motor.ladder.GetOnLadder();
        }

        Rigidbody body = hit.collider.attachedRigidbody;

        // no rigidbody
        if (body == null || body.isKinematic)
            return;

        // Skips pushing when the motion is mostly downward, such as standing on or landing on the
        // body.
        if (hit.moveDirection.y < -0.3f)
            return;

        float pushPower = 2;
        // The push uses only the horizontal part of the motion at a fixed strength of 2. It
        // replaces the body's velocity instead of adding to it.
        Vector3 pushDir = new Vector3(hit.moveDirection.x,0, hit.moveDirection.z);
        body.velocity = pushDir * pushPower;
    }

    void ControllerVelocityUpdate(){
        if (currentGun != null){
            currentGun.MovementVector(contr.velocity);
        }

        if (camComp != null){
            camComp.MovementVector(contr.velocity);
        }
    }

    /// <summary>
    /// Forwards a named event string to both the gun and the camera component.
    /// </summary>
    public void Interact(string interact){
        if (currentGun != null){
            currentGun.StringEvent(interact);
        }

        if (camComp != null){
            camComp.StringEvent(interact);
        }
    }

    /// <summary>
    /// Standing up needs a sphere of the controller's radius, cast upward for the controller's
    /// height, to hit nothing, so the character does not stand into a ceiling. Crouching down
    /// always succeeds.
    /// </summary>
    void Crouch(){
        if (isCrouching){
            if (!Physics.SphereCast(new Ray(trans.position,Vector3.up),contr.radius,contr.height)){
                crouchComp.ChangeVariables(0.5f,2f);
                isCrouching = false;
            }
        }else {
            crouchComp.ChangeVariables(0f,1);
            isCrouching = true;
        }
    }
}
