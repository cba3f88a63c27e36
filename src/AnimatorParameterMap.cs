/*
 * Holds one parameter's name, its value as text, and its type.
 */
using UnityEngine;

public class AnimatorParameterMap : MonoBehaviour 
{
    public string name = null;
    public string value = null;
    public AnimatorParameterType type;
}
