/*
 * Base class for on-screen buttons tied to an M_GenericAgent. It keeps the button's collider,
 * renderer, tracked finger and enabled flag in a serializable ButtonInfo, and offers empty virtual
 * hooks for touch, keyboard and mouse events for subclasses to override. Awake disables the button
 * when its agent or collider is missing. Reset and a context-menu command fill those fields from
 * the hierarchy.
 */
using UnityEngine;

public class M_GenericButton : MonoBehaviour
{
    /// <summary>
    /// Built in Awake from this component. Here it is only used for the object's name in the log.
    /// </summary>
    private O_GeneralInfo info;

    [System.Serializable]
    public class ButtonInfo{
        public Collider colBtn;
        public M_GenericAgent agent;

        [HideInInspector] public bool isComputerControlled;
        public string buttonName;
        public MeshRenderer meshRend;
        /// <summary>
        /// 1111 means no finger is tracking this button.
        /// </summary>
        [HideInInspector] public int fingerId = 1111;
        public bool isEnabled = true;
    }

    public ButtonInfo btnInfo = new ButtonInfo();

    /// <summary>
    /// Unity calls this when the component is added or reset in the Inspector, so new buttons fill
    /// their own fields.
    /// </summary>
    public virtual void Reset(){
        SetButtonInfoVariables();
    }

    public virtual void Awake(){
        info = new O_GeneralInfo(this);

        // A button without an agent or collider is disabled instead of failing later.
        if (btnInfo.agent == null || btnInfo.colBtn == null){
            btnInfo.isEnabled = false;
            Debug.Log("Button Disabled Because of Invalid Fields: " + info.obj.name);
        }
    }



    public virtual void OnTouchDown (Touch touch){
    }

    public virtual void OnTouchHold (Touch touch){
    }

    public virtual void OnTouchUp (Touch touch){
    }

    public virtual void DownInformation (Touch touch){
    }

    public virtual void HoldInformation (Touch touch){
    }

    public virtual void UpInformation (Touch touch){
    }

    /// <summary>
    /// Disabling also hides the renderer, while switching to computer control hides it but leaves
    /// isEnabled unchanged.
    /// </summary>
    public virtual void DisableBtn (){
        btnInfo.isEnabled = false;
        if (btnInfo.meshRend != null){
            btnInfo.meshRend.enabled = false;
        }
    }

    public virtual void EnableBtn (){
        btnInfo.isEnabled = true;
        if (btnInfo.meshRend != null){
            btnInfo.meshRend.enabled = true;
        }
    }

    public virtual void OnKeyboardDown (){
    }

    public virtual void OnKeyboardHold (){
    }

    public virtual void OnKeyboardUp (){
    }

    public virtual void KeyboardDownInfo(string buttonName){

    }

    public virtual void KeyboardHoldInfo(string buttonName){

    }

    public virtual void KeyboardUpInfo(string buttonName){

    }

    public virtual void MouseMoveInfo(Vector3 mouseMovement){

    }

    public virtual void MouseClickDown(int mouseClick){

    }

    public virtual void MouseClickHold(int mouseClick){

    }

    public virtual void MouseClickUp(int mouseClick){

    }

    public virtual void SwitchToComputerControlled(){
        btnInfo.isComputerControlled = true;
        if (btnInfo.meshRend != null){
            btnInfo.meshRend.enabled = false;
        }
    }

    public virtual void SwitchToMobileControlled(){

        btnInfo.isComputerControlled = false;
        if (btnInfo.meshRend != null){
            btnInfo.meshRend.enabled = true;
        }

    }



    [ContextMenu("Set Button Info Variables")]
    public void SetButtonInfoVariables(){
        // Looks for the agent only on the root object of the hierarchy.
        btnInfo.agent = this.transform.root.GetComponent<M_GenericAgent>();
        // Adds a BoxCollider when none exists, so colBtn is assigned after this call.
        if (this.collider == null){
            gameObject.AddComponent<BoxCollider>();
        }
        btnInfo.colBtn = this.collider;
        btnInfo.meshRend = gameObject.GetComponent<MeshRenderer>();
    }
}
