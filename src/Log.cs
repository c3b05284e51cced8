using System.Linq;

/// <summary>
/// Short debug logging: the arguments joined by spaces, to Unity's console.
/// </summary>
public static class Log
{
    public static void Debug(params object[] args)
    {
        UnityEngine.Debug.Log(string.Join(" ", args.Select(x => x == null ? "null" : x.ToString())));
    }
}
