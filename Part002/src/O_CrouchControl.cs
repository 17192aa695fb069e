/*
 * Toggles a crouch state and eases toward it over repeated calls. SwitchCrouch only records target
 * values for mainObj's local height and the controller's height. UpdateCrouch must run every frame
 * to move toward those targets. Standing up is refused while an upward sphere cast from playerObj
 * hits something.
 */
using UnityEngine;

[System.Serializable]
public class O_CrouchControl
{
#region General Variables
    public Transform playerObj;
    public Transform mainObj;
    public CharacterController contr;

    public float crouchMainToPos;
    [HideInInspector]
    public bool isCrouching;
    public float speed = 0.5f;

    private float mainToPos = 0.5f;
    private float contrSizeTo = 2.0f;
    public float unCrouchMainToPos = 0.5f;
    public float unCrouchContrSizeTo = 2.0f;
    public float crouchContrSizeTo = 1.0f;
#endregion

    public void SwitchCrouch()
    {
        if (isCrouching == true)
        {
            //Test if it is possible to uncrouch
            if (Physics.SphereCast(new Ray(playerObj.position, Vector3.up), contr.radius, contr.height) == false)
            {
                this.ChangeVariables(unCrouchMainToPos, unCrouchContrSizeTo);
                isCrouching = false;
            }
        }
        else //not crouching
        {
            this.ChangeVariables(crouchMainToPos, crouchContrSizeTo);
            isCrouching = true;
        }
    }

    void ChangeVariables(float mainPos, float contrSize)
    {
        mainToPos = mainPos;
        contrSizeTo = contrSize;
    }

    public void UpdateCrouch()
    {
            if (mainToPos != mainObj.localPosition.y)
            {
                // SmoothStep is given the fixed t speed rather than a time value, so each call
                // covers a set share of the remaining gap: at 0.5 a move from 0.5 to 0 goes 0.25,
                // 0.125 and so on. x and z are forced to zero.
                mainObj.localPosition = new Vector3(0.0f, Mathf.SmoothStep(mainObj.localPosition.y, mainToPos, speed), 0.0f);
            }
            if (contr.height != contrSizeTo)
            {
                float calculateContr = Mathf.SmoothStep(contr.height, contrSizeTo, speed);
                // calculateFix is how much the height shrank this call, and playerObj is shifted
                // by half of it in the opposite direction. For example, 2.0 to 1.5 gives 0.5 and
                // moves the player down 0.25, while growing moves it up.
                float calculateFix = contr.height - calculateContr;
                contr.height = calculateContr;
                if (calculateContr > 0.0f)
                {
                    playerObj.position = new Vector3(playerObj.position.x, playerObj.position.y + calculateFix / -2.0f, playerObj.position.z);
                }
            }
   }
}
