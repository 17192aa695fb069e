/*
 * Bundles one instance each of M_CharacterMotor's movement, jumping, moving-platform, sliding,
 * ladder and water settings types into one serializable object that the inspector shows and saves
 * as a group.
 */
using UnityEngine;

[System.Serializable]
public class O_CharacterMotorVariables
{
#region General Variables
    /// <summary>
    /// Every field is built in its initializer, so none of them is null before the inspector fills
    /// in values.
    /// </summary>
    public M_CharacterMotor.CharacterMotorMovement movement = new M_CharacterMotor.CharacterMotorMovement();
    public M_CharacterMotor.CharacterMotorJumping jumping = new M_CharacterMotor.CharacterMotorJumping();
    public M_CharacterMotor.CharacterMotorMovingPlatform platform = new M_CharacterMotor.CharacterMotorMovingPlatform();
    public M_CharacterMotor.CharacterMotorSliding sliding = new M_CharacterMotor.CharacterMotorSliding();
    public M_CharacterMotor.LadderControls ladder = new M_CharacterMotor.LadderControls();
    public M_CharacterMotor.WaterControls water = new M_CharacterMotor.WaterControls();
#endregion

}
