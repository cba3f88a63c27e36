/*
 * Keeps the Rigidbody frozen and asleep until something hits it. A collider tagged "Activate"
 * releases it and applies collitsionForce as an impulse. Any other body whose mass times speed
 * reaches wakeImpactStrength releases it without the push.
 */
using UnityEngine;

public class SleepEx : MonoBehaviour 
{
        
    Rigidbody rb;
    public float wakeImpactStrength = 2.0f;
    public Vector3 collitsionForce = Vector3.zero;
    // Use this for initialization
    void Start () 
    {


        // Adds a Rigidbody when none exists, so the component also works on objects without one.
        if (GetComponent<Rigidbody>() == null)
        {
            rb = gameObject.AddComponent<Rigidbody>();
        }
        else
        {
            rb = GetComponent<Rigidbody>();
        }

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ; 
        GetComponent<Rigidbody>().sleepVelocity = 0.3f;
        GetComponent<Rigidbody>().Sleep();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnCollisionEnter(Collision coll)
    {


        // Once the constraints are cleared the body counts as released, and later collisions do
        // nothing here.
        if (GetComponent<Rigidbody>().constraints != RigidbodyConstraints.None)
        {
            Rigidbody otherBody = coll.collider.GetComponent<Rigidbody>();
            // The impact is momentum magnitude: a mass of 2 moving at 1.5 gives 3, which reaches
            // the default threshold of 2. Colliders without a Rigidbody score 0.
            float impact = otherBody != null ? otherBody.mass * otherBody.velocity.magnitude : 0;
            if (coll.collider.tag == "Activate")
            {
                GetComponent<Rigidbody>().WakeUp();
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                rb.AddForce(collitsionForce, ForceMode.Impulse);
            }
            else if (impact >= wakeImpactStrength)
            {
                GetComponent<Rigidbody>().WakeUp();
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            }

        }

    }
}
