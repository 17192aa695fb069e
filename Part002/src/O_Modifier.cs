/*
 * Base modifier holding an id, a dominance flag and a kind, with an empty overridable Update.
 */
using UnityEngine;

public class O_Modifier
{
   public enum ModifierType
    {
       CameraMod,
        ContrMod,
        GunMod
    }
   [HideInInspector]
   public int instanceId;
   public bool dominantModifier;
   public ModifierType modType;
   public virtual void Update()
   {
   }
}
