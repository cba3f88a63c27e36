/// <summary>
/// The kinds of animator parameter an AnimatorParameterMap can hold.
/// </summary>
public enum AnimatorParameterType
{
    Float,
    Int,
    Bool,
    Trigger
}
