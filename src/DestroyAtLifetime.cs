using UnityEngine;

/// <summary>
/// Destroys its object once the set number of seconds has passed since Start.
/// </summary>
[ExecuteInEditMode]
public class DestroyAtLifetime : MonoBehaviour
{
    [Range(-1, 100)]
    public float time = -1;

    private float stTime;

    // Use this for initialization
    private void Start()
    {
        stTime = Time.time;
    }

    // Update is called once per frame
    private void Update()
    {
        // A time of -1 disables the countdown; DestroyImmediate is used because this also runs in
        // edit mode.
        if (this.time != -1 && Time.time - this.stTime > this.time)
            DestroyImmediate(this.gameObject);
    }
}
