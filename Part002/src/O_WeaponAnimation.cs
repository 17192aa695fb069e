/*
 * Registers the idle, move, fire and show/hide clips on two Animation components and plays them by
 * cross-blending. Movement input picks idle or move and sets the move clip's playback speed, and a
 * fire event blends in the fire clip. Init must run first so the clips can be found by name.
 * Enable and Disable change the FPS_Events subscriptions only once, guarded by a flag.
 */
using UnityEngine;

[System.Serializable]
public class O_WeaponAnimation
{
    public Animation environmentAnimObj;
    public Animation movementAnimObj;
    public Animation weaponAnimObj;
    public Transform targetTrans;
    public Transform parentTargetTrans;
    public AnimationClip w_Idle;
    public AnimationClip w_Move;
    public AnimationClip w_Fire;
    public AnimationClip w_MoveIn;
    public AnimationClip w_MoveOut;

    /// <summary>
    /// Tracks the subscription so repeated Enable or Disable calls never add or remove the handlers
    /// twice.
    /// </summary>
    bool enabled;

    public void Init()
    {
       movementAnimObj.AddClip(w_Idle, w_Idle.name);
        movementAnimObj.AddClip(w_Move, w_Move.name);
        weaponAnimObj.AddClip(w_Fire, w_Fire.name);
        weaponAnimObj.AddClip(w_MoveIn, w_MoveIn.name);
        weaponAnimObj.AddClip(w_MoveOut, w_MoveOut.name);
    }

    public void ShowWeapon()
    {
        weaponAnimObj.Blend(w_MoveIn.name, 0.1f);
    }

    public void HideWeapon()
    {
        weaponAnimObj.Blend(w_MoveOut.name, 0.1f);
    }

    public void Enable()
    {
        if(enabled == false)
        {
            try{
                FPS_Events.OnInputMovementVector += InputVectorMove;
                FPS_Events.OnWeaponFire += WeaponFire;
            }catch{
                
            }
            enabled = true;
        }
    }
    public void Disable()
    {
        if (enabled == true)
        {
            try{
                FPS_Events.OnInputMovementVector -= InputVectorMove;
                FPS_Events.OnWeaponFire -= WeaponFire;
            }catch{
                
            }
            enabled = false;
        }
    }
    public void WeaponFire()
    {
        // A 0.01 second blend lets the fire clip take over almost at once.
        weaponAnimObj.Blend(w_Fire.name, 0.01f);
    }
    public void InputVectorMove(Vector3 inputVector)
    {
        // Only an exactly zero vector counts as idle; any input at all blends to the move clip.
        if (inputVector == Vector3.zero)
        {
            movementAnimObj.Blend(w_Idle.name, 0.5f);
        }
        else
        {
            movementAnimObj.Blend(w_Move.name, 0.2f);
        }

        MovementSpeed(inputVector.magnitude);
    }
    public void MovementSpeed(float speed)
    {
        // The move clip plays at the input's length, so (0.6,0,0.8) runs it at normal speed and
        // zero input freezes it while idle blends in.
        movementAnimObj[w_Move.name].speed = speed;
    }
}
