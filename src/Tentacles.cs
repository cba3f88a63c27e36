using UnityEngine;

/// <summary>
/// Starts the required particle system at startup.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class Tentacles : MonoBehaviour 
{

    ParticleSystem ps;
	// Use this for initialization
	void Start () 
    {
        ps = GetComponent<ParticleSystem>();
        // The particle system is started explicitly when the component starts.
        ps.Play();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
