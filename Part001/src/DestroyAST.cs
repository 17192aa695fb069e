/*
 * Schedules its own game object for destruction five seconds later, asking again every frame.
 */
using System;

[System.SerializableAttribute()]
public class DestroyAST : UnityEngine.MonoBehaviour
{
    public DestroyAST ()    {
    }
    
    public void Start ()    {
    }
    
    public void Update ()    {
        UnityEngine.Object.Destroy(gameObject, 5);
    }
    
}
