using UnityEngine;

/// <summary>
/// Holds a list of parameter maps; the methods do nothing with them.
/// </summary>
public class AnimatorParameters : MonoBehaviour 
{
    public AnimatorParameterMap[] parameters;
	

    void Start()
    {
	    
    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}
