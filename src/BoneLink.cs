using UnityEngine;

/// <summary>
/// Holds a reference to a bone transform for other components to read.
/// </summary>
public class BoneLink : MonoBehaviour 
{
	public Transform bone;	

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
