/*
 * Button behaviours for an FPS_Input system. In Awake each one fills an FPS_Input.Button with its
 * touch callbacks, and then adds it on enable and removes it on disable. Any platform other than
 * iPhone or Android counts as computer controlled, and some buttons then read keyboard or mouse in
 * Update instead of waiting for touches. Results go out through FPS_Events for movement and
 * rotation, FPS_Weapons for firing and switching, or the character motor's fields.
 * Btn_SwitchWeapon's touch toggles between two view setups, while its keyboard input cycles
 * weapons.
 */
using UnityEngine;
using System;

public class Btn_DPad : MonoBehaviour
{

    public FPS_Input.Button btnInfo = new FPS_Input.Button();
    public DPadBtn dPadBtn = new DPadBtn();

    [Serializable]
    public class DPadBtn{
        public Transform joystickGraphic;
        /// <summary>
        /// Distance in pixels from the touch origin that gives full deflection on an axis.
        /// </summary>
        public float radiusForDPad;
    }

    //Private
    private Vector3 fingerDown;
    private bool isComputerControlled;
    private Vector3 inputVec;

    public void Reset(){
    }

    public void Awake()
    {
        // True on every platform except iPhone and Android.
        isComputerControlled =  (Application.platform == RuntimePlatform.IPhonePlayer ||
                                    Application.platform ==  RuntimePlatform.Android) ? false : true;

        // Awake runs before OnEnable, so the callbacks are in place when the button is added to
        // FPS_Input.
        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;

        if (isComputerControlled){
            try {
            }catch {
            }
        }
    }

    void Start () {
    }


    void Update () {

        if (isComputerControlled){
            // Keyboard axes are sent every frame without the squaring M_AgentControl applies.
            inputVec = new Vector3(Input.GetAxis("Horizontal"),0f,Input.GetAxis("Vertical"));

            FPS_Events.InputMovementVector(inputVec);
        }
    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
    }
    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
    }

    //Button Handling
    public void OnTouchDown(UnityEngine.Touch touch){
        btnInfo.fingerId = touch.fingerId;
        // The origin for every hold that follows in this touch.
        fingerDown = new Vector3(touch.position.x,touch.position.y,0);

        dPadBtn.joystickGraphic.gameObject.SetActive(true);
    }

    public void OnTouchHold(UnityEngine.Touch touch){

        // Example with radiusForDPad 80 and the finger 40 px left of the origin and level with it:
        // (-0.5, 0, 0).
        FPS_Events.InputMovementVector(new Vector3(Mathf.Clamp((touch.position.x - fingerDown.x)/dPadBtn.radiusForDPad,-1f,1f),0f,Mathf.Clamp((touch.position.y - fingerDown.y)/dPadBtn.radiusForDPad,-1f,1f)));

        // Uses the camera stored in btnInfo, 50 units in front of it.
        dPadBtn.joystickGraphic.position = btnInfo.guiCam.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,50f));
    }

    public void OnTouchUp(UnityEngine.Touch touch){

        FPS_Events.InputMovementVector(Vector3.zero);

        // Puts the finger slot back to the 1111 value that marks it as free.
        btnInfo.fingerId = 1111;

        // Deactivates the whole graphic object. OnTouchDown reactivates it.
        dPadBtn.joystickGraphic.gameObject.SetActive(false);
    }

}


public class Btn_EnterVehicle : MonoBehaviour
{
    public FPS_Input.Button btnInfo = new FPS_Input.Button();

    private void Awake(){

        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;

    }

    void Update () {
    }

    //Button Handling
    void OnTouchDown(UnityEngine.Touch touch){
    }

    void OnTouchHold(UnityEngine.Touch touch){
    }

    void OnTouchUp(UnityEngine.Touch touch){
    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
    }
    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
    }
}

public class Btn_Fire : MonoBehaviour
{

    public FPS_Input.Button btnInfo = new FPS_Input.Button();
    public FireButtonProperties fireBtn = new FireButtonProperties();


    [Serializable]
    public class FireButtonProperties{
        public MeshRenderer meshRend;
        /// <summary>
        /// This is 2.5. A 10 px drag while firing turns the view by 4.
        /// </summary>
        public float dragDivider = 1f / .40f;
    }
    private bool isComputerControlled;

    private void Reset(){
        fireBtn.meshRend = gameObject.GetComponent<MeshRenderer>();
    }

    public void Awake()
    {
        isComputerControlled =  (Application.platform == RuntimePlatform.IPhonePlayer ||
                                    Application.platform ==  RuntimePlatform.Android) ? false : true;

        if (fireBtn.meshRend != null){
        }

        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;
    }

    void Start () {
    }


    void Update () {
        if (isComputerControlled){
            if (Input.GetButton("Fire")){
                try {
                    // Fires every frame the Fire button is held.
                    FPS_Weapons.GetCurrentWeapon().Fire();
                }catch {
                }
            }
        }
    }

    //Button Handling
    void OnTouchDown(UnityEngine.Touch touch){

        try {
            FPS_Weapons.GetCurrentWeapon().Fire();
        }catch {
        }
    }

    void OnTouchHold(UnityEngine.Touch touch){
        try {
            FPS_Weapons.GetCurrentWeapon().Fire();
            // A finger held on the fire button also turns the view by its drag, so it can aim
            // while firing.
            FPS_Events.InputRotationVector(new Vector3(touch.deltaPosition.x / fireBtn.dragDivider,touch.deltaPosition.y / fireBtn.dragDivider,0f));
        }catch {
        }

    }

    void OnTouchUp(UnityEngine.Touch touch){

    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
    }
    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
    }
}

public class Btn_Jump : MonoBehaviour
{

    [Serializable]
    public class JumpButton {
        public MeshRenderer renderer;
    }

    public JumpButton jumpBtn = new JumpButton();
    public FPS_Input.Button btnInfo = new FPS_Input.Button();

    /// <summary>
    /// Set only through the OnChangeCharacterMotor event subscribed in OnEnable.
    /// </summary>
    private O_CharacterMotor currentMotor;

    private bool isComputerControlled;

    private void Awake()
    {
        isComputerControlled =  (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform ==  RuntimePlatform.Android) ? false : true;
        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;

        if (isComputerControlled){
        }
    }

    void Start () {
    }

    void Update () {
        if (isComputerControlled){
            // Written every frame, so releasing the key clears the jump flag.
            if (Input.GetButton("Jump")){
                InputJump(true);
            }else {
                InputJump(false);
            }
        }
    }

    private void InputJump(bool jump){
        currentMotor.inputJump = jump;
    }

    //Button Handling
    void OnTouchDown(UnityEngine.Touch touch){
        InputJump(true);
        btnInfo.fingerId = touch.fingerId;
    }

    void OnTouchHold(UnityEngine.Touch touch){
        InputJump(true);
    }

    void OnTouchUp(UnityEngine.Touch touch){
        InputJump(false);
        // Frees the finger slot so a new touch can claim the button.
        btnInfo.fingerId = 1111;
    }

    void OnChangeMotor(O_CharacterMotor motor){
        currentMotor = motor;
    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
        FPS_Events.OnChangeCharacterMotor += OnChangeMotor;
    }

    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
        // Clears jump on disable so a held jump is not left set on the motor.
        InputJump(false);
        FPS_Events.OnChangeCharacterMotor -= OnChangeMotor;
    }
}


public class Btn_RotatePlayer : MonoBehaviour
{
    [Serializable]
    public class RotatePlayerBtn{
        public float rotatePlayerDivider = 3f;
        public float mouseSensitivityX = 15f;
        public float mouseSensitivityY = 15;
    }

    public FPS_Input.Button btnInfo = new FPS_Input.Button();
    public RotatePlayerBtn rotatePlayerBtn = new RotatePlayerBtn();

    private bool isComputerControlled;

    public void Reset(){
    }

    public void Awake()
    {
        isComputerControlled =  (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform ==  RuntimePlatform.Android) ? false : true;

        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;
    }

    void Update () {
        if (isComputerControlled){
            float xRot = Input.GetAxis("Mouse X")* rotatePlayerBtn.mouseSensitivityX;
            float yRot = Input.GetAxis("Mouse Y")* rotatePlayerBtn.mouseSensitivityY;
            FPS_Events.InputRotationVector(new Vector3(xRot,yRot,0));
            }
    }

    //Button Handling
    public void OnTouchDown(UnityEngine.Touch touch){
    }

    public void OnTouchHold(UnityEngine.Touch touch){
        // Unlike M_AgentControl, this also scales by Time.deltaTime. Example: on a 960x640 screen
        // with divider 3, a 30 px delta at 0.02 s gives 30/3*0.02 = 0.2.
        FPS_Events.InputRotationVector(new Vector3(touch.deltaPosition.x / (rotatePlayerBtn.rotatePlayerDivider * (Screen.width/960f)) * Time.deltaTime,touch.deltaPosition.y / (rotatePlayerBtn.rotatePlayerDivider * (Screen.height/640f)) * Time.deltaTime,0f));
    }

    public void OnTouchUp(UnityEngine.Touch touch){
        // Sends zero rotation when the finger lifts.
        FPS_Events.InputRotationVector(Vector3.zero);
    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
    }

    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
    }
}

public class Btn_Sprint : MonoBehaviour
{
    public M_Agent_Regular agent;

    public FPS_Input.Button btnInfo = new FPS_Input.Button();
    public float newSprintSpeed;
    private float oldSpeed;

    private void Awake(){

        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;

        // Stores the normal speed once, so OnTouchUp can restore it after a sprint.
        oldSpeed = agent.motor.movement.maxForwardSpeed;

    }

    void Update () {
    }

    //Button Handling
    void OnTouchDown(UnityEngine.Touch touch){
        // Sprint lasts from touch down to touch up, and holding the touch changes nothing more.
        agent.motor.movement.maxForwardSpeed = newSprintSpeed;
    }

    void OnTouchHold(UnityEngine.Touch touch){
    }

    void OnTouchUp(UnityEngine.Touch touch){
        agent.motor.movement.maxForwardSpeed = oldSpeed;
    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
    }
    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
    }
}

public class Btn_SwitchWeapon : MonoBehaviour
{

    [Serializable]
    public class SwitchWeaponBtn{

        private int weaponIndex;
        private float timeBeforeTouchCounter;

        public Material standingMat;
        public Material crouchMat;

        /// <summary>
        /// Minimum seconds between accepted switches.
        /// </summary>
        public float timeBeforeTouchAgain = 1f;

        public int WeaponIndex {

            get {
                return weaponIndex;
            }
        }

        public void SwitchWeapon(int index){
            // Example with a 1 s wait: after a switch at 10.0, a press at 10.6 is ignored and one
            // at 11.2 is accepted. The counter starts at 0, so nothing switches in the first
            // second.
            if (Time.time - timeBeforeTouchCounter > timeBeforeTouchAgain){
                FPS_Weapons.SwitchWeapon(index);

                weaponIndex = index;

                timeBeforeTouchCounter = Time.time;
            }
        }

        public void SwitchWeapon(){
            if (Time.time - timeBeforeTouchCounter > timeBeforeTouchAgain){
                FPS_Weapons.SwitchWeapon();

                // Reads the index back from the weapon, since the cycling is done inside
                // FPS_Weapons.
                weaponIndex = FPS_Weapons.GetCurrentWeapon().index;

                timeBeforeTouchCounter = Time.time;
            }
        }
    }


    public FPS_Input.Button btnInfo = new FPS_Input.Button();

    public SwitchWeaponBtn switchBtn = new SwitchWeaponBtn();

    private bool isComputerControlled;

    public void Awake()
    {
        isComputerControlled =  (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform ==  RuntimePlatform.Android) ? false : true;

        btnInfo.OnTouchDown = OnTouchDown;
        btnInfo.OnTouchHold = OnTouchHold;
        btnInfo.OnTouchUp = OnTouchUp;

        if (isComputerControlled){
        }
    }

    void Start () {
        // Selects weapon 0 at start.
        FPS_Weapons.ForceSwitchWeapon(0);
    }

    public 	void Update () {
        if (isComputerControlled){
            // GetButtonDown gives one switch per key press, subject to the wait time.
            if (Input.GetButtonDown("Switch Weapon")){

                switchBtn.SwitchWeapon();
            }
        }
    }

    //Button Handling
    void OnTouchDown(UnityEngine.Touch touch){
        // Each touch toggles the view. Since smallView starts true, the first touch shows the
        // large crosshair, turns off the gun camera and narrows the main camera's field of view to
        // 20. The next touch restores the small crosshair and 60.
        if (smallView){
            smallView = false;
            crosshairTexture.SetActive(true);
            crosshairTextureSmall.SetActive(false);
            gunCamera.SetActive(false);
            Camera.main.fieldOfView = 20f;
        }else
        {
            smallView = true;
            crosshairTexture.SetActive(false);
            crosshairTextureSmall.SetActive(true);
            gunCamera.SetActive(true);
            Camera.main.fieldOfView = 60f;
        }
        Debug.Log("fdfdfdfdffdfdfdfdf");
    }

    void OnTouchHold(UnityEngine.Touch touch){
    }

    void OnTouchUp(UnityEngine.Touch touch){
    }

    void OnEnable(){
        FPS_Input.AddButton(btnInfo);
    }
    void OnDisable(){
        FPS_Input.RemoveButton(btnInfo);
    }


    public GameObject crosshairTexture;
    public GameObject crosshairTextureSmall;
    public GameObject gunCamera;
    /// <summary>
    /// Starts true, so the first touch switches to the narrow view.
    /// </summary>
    private bool smallView = true;
}
