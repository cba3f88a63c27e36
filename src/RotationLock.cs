using UnityEngine;

/// <summary>
/// Holds the object at a fixed world rotation given in Euler degrees.
/// </summary>
public class RotationLock : MonoBehaviour 
{
    public Vector3 rotation = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Local rotation is reset before the fixed world rotation is applied, every frame.
        transform.localRotation = new Quaternion();
        transform.rotation = Quaternion.Euler(rotation);
	}
}
