// Stand-in for UnityEngine's Application (Unity is not available here): platform facts and settings taken from the Engine.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => Engine.IsEditor;

        // The game is a phone game: it plays the Android player unless run "in the editor".
        public static RuntimePlatform platform => Engine.IsEditor ? RuntimePlatform.LinuxEditor : RuntimePlatform.Android;

        public static string identifier => "slots.casino.slot.machine";

        public static bool runInBackground { get; set; }

        public static NetworkReachability internetReachability =>
            Engine.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit() { Engine.Quit?.Invoke(); }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }
}
