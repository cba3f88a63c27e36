/*
 * Mirrors an inspector bool into an Animator parameter, hashing the name once in Start and calling
 * SetBool only on frames where the value has changed.
 */
using UnityEngine;

public class AnimatorParameterBool : MonoBehaviour
{
    public Animator anim;
    public bool value = false;
    private bool prevValue = false;

    public string parameterName = string.Empty;
    private int param = -1;


    private void Start()
    {
        this.param = Animator.StringToHash(this.parameterName);
    }

    // Update is called once per frame
    private void Update()
    {
        if (this.prevValue != this.value)
        {
            this.anim.SetBool(this.param, this.value);
            this.prevValue = this.value;
        }

    }
}
