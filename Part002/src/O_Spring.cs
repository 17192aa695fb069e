/*
 * Makes a transform sway behind a target. Movement and look input from FPS_Events add impulses
 * that push trans off its pose, those impulses decay each step, and trans is then damped back
 * toward targetTrans. Init must run before Enable, because Enable writes the recorded starting
 * position onto targetParentTrans and snaps trans onto the target. FixPosition has to be called
 * every frame while enabled. ProceduralSpring and AdvancedCameraAnimationSpring are empty.
 */
using UnityEngine;

[System.Serializable]
public class O_Spring
{
    [System.Serializable]
    public class SimpleSpring
    {
        public Transform trans;
        public Transform targetTrans;
        public Transform targetParentTrans;
        Vector3 posVec;
        float rotVelX;
        float rotVelY;
        float rotVelZ;
        Vector3 startingPosition;
        public float smoothTime = 0.2f;

        public float rotSmoothTime = 0.1f;

        public float moveTowardsMaxDeltaMovementForces = 1.0f;
        public float moveTowardsMaxDeltaRotationForces = 1.0f;

        /// <summary>
        /// The divisors are negative, so input pushes against its own direction: a movement input
        /// of (1,0,0) over -350 adds about -0.0029 per event.
        /// </summary>
        public float inputVectorMovementDivide = -350;
        public float inputVectorRotationDivide = -25;

        Vector3 movementForces = Vector3.zero;
        Vector3 rotationForces = Vector3.zero;

        public void Init()
        {
            startingPosition = trans.localPosition;
        }

        public void Enable()
        {
            FPS_Events.OnInputMovementVector += InputMovementVector;
            FPS_Events.OnInputRotationVector += InputRotationVector;

            targetParentTrans.localPosition = startingPosition;
            trans.localPosition = targetTrans.localPosition;
            trans.rotation = targetTrans.rotation;

        }
        public void Disable()
        {
            FPS_Events.OnInputMovementVector -= InputMovementVector;
            FPS_Events.OnInputRotationVector -= InputRotationVector;
        }


        public void InputMovementVector(Vector3 inputVector)
        {
            movementForces += inputVector/inputVectorMovementDivide;

        }

        public void InputRotationVector(Vector3 inputVector)
        {
            // Look input is swapped so that its y drives pitch and its x drives yaw. Over -25, an
            // input of (0,5,0) adds -0.2 degrees of pitch.
            rotationForces += new Vector3(inputVector.y,inputVector.x, 0)/inputVectorRotationDivide;

        }


        public void FixPosition()
        {
            trans.localPosition += movementForces;

            trans.localEulerAngles += rotationForces;

            // With a max delta of 1.0 per call, any force shorter than one unit is cleared after a
            // single step, so a small impulse acts only once.
            movementForces = Vector3.MoveTowards(movementForces, Vector3.zero, moveTowardsMaxDeltaMovementForces);
            rotationForces = Vector3.MoveTowards(rotationForces, Vector3.zero, moveTowardsMaxDeltaRotationForces);


            // Each Euler axis is damped on its own with its own velocity field, and
            // SmoothDampAngle takes the short way across the 0/360 wrap.
            trans.eulerAngles = new Vector3(Mathf.SmoothDampAngle(trans.eulerAngles.x, targetTrans.eulerAngles.x,ref rotVelX,  rotSmoothTime), Mathf.SmoothDampAngle(trans.eulerAngles.y, targetTrans.eulerAngles.y,ref rotVelY, rotSmoothTime), Mathf.SmoothDampAngle(trans.eulerAngles.z, targetTrans.eulerAngles.z,ref rotVelZ,  rotSmoothTime));

            // Position is damped in world space after the push, so the sway offset fades over
            // roughly smoothTime seconds.
            trans.position = Vector3.SmoothDamp(trans.position, targetTrans.position, ref posVec, smoothTime);
        }
    }


    [System.Serializable]
    public class ProceduralSpring
    {
    }

    [System.Serializable]
    public class AdvancedCameraAnimationSpring
    {
    }
}
