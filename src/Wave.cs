/*
 * Simulates a wave along a row of 200 sphere primitives spaced one unit apart on x. Each frame, an
 * inner vertex's target height is the average of itself and its two neighbours. Velocity
 * accumulates the gap between that target and the current height and is damped. The target plus
 * velocity times a capped time step becomes the new y.
 */
using UnityEngine;

public class Wave : MonoBehaviour {

    static int size = 200;

    static float velocityDamping = 0.999999f;
    static float timeScale = 50.0f;


    float[] newHeight = new float[size];
    float[] velocity = new float[size];

    GameObject[] vertex = new GameObject[size];
	
    void Start () {
        for (int i = 0; i < size; i++)
        {
            vertex[i] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            vertex[i].transform.position = new Vector3(i - (size / 2), 0, 0);
        }

    
    }
	
	// Update is called once per frame
	void Update () {
    
        
        for (int i = 1; i < size - 1; i++)
        {
            int i0 = i - 1;
            int i1 = i + 1;

            newHeight[i] = (vertex[i].transform.position.y + vertex[i0].transform.position.y + vertex[i1].transform.position.y) / 3.0f;
        }

        for (int i = 0; i < size; i++)
        {
            velocity[i] = ((velocity[i] + (newHeight[i] - vertex[i].transform.position.y)) * velocityDamping);


            // With timeScale 50, a 10 ms frame gives 0.5, and frames longer than 20 ms are capped
            // at 1.
            float dt = Time.deltaTime * timeScale;
            if (dt > 1.0f)
                dt = 1.0f;


            newHeight[i] += velocity[i] * dt;


            Vector3 pos = new Vector3(vertex[i].transform.position.x, newHeight[i], vertex[i].transform.position.z);

            vertex[i].transform.position = pos;
        }
	}
}
