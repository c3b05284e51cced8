// Stand-in for UnityEngine.SceneManagement and UnityEngine.Serialization (Unity is not available here): the game only names these
// namespaces in using lines; the smallest member of each makes them exist.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
