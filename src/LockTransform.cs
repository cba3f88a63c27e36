/*
 * Records the world rotation at Start and, while lockRotation is set, restores it in LateUpdate
 * after other updates have run each frame.
 */
using UnityEngine;

public class LockTransform : MonoBehaviour 
{
    public bool lockRotation = false;
    private Vector3 startRotation;
    private Quaternion startRotationQuat;
    // Use this for initialization
    private void Start()
    {
        startRotation = transform.rotation.eulerAngles;
        startRotationQuat = Quaternion.Euler(startRotation);
    }

    private void LateUpdate()
    {
        if (lockRotation)
            transform.rotation = startRotationQuat;
    }
}
