/// <summary>
/// Three dialog button choices, each mapped to its own negative integer value.
/// </summary>
public enum DialogInterface 
{
    Positive = -1,
    Negative = -2, 
    Neutral  = -3
}
