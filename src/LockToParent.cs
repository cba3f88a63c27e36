/*
 * On each physics step, places the object at its parent's position plus posAdjust and leaves
 * rotation alone.
 */
using UnityEngine;

public class LockToParent : MonoBehaviour 
{
    public Vector3 posAdjust;

	// Use this for initialization
	void Start () 
    {
	
	}


    void FixedUpdate()
    {
        this.transform.position = this.transform.parent.position + posAdjust;
    }
}
