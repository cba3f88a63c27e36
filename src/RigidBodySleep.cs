using UnityEngine;

/// <summary>
/// Puts the rigidbody to sleep at start so it stays still until something wakes it.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RigidBodySleep : MonoBehaviour 
{
    // Use this for initialization
    private void Start()
    {
        GetComponent<Rigidbody>().Sleep();
    }
}
