using UnityEngine;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Plays a named clip on an object's legacy Animation component, e.g. the level's "Shake2"
    /// shake on a big win; the object must carry an Animation holding that clip.
    /// </summary>
    public static class AnimationHelper
    {
        public static void PlayAnimation(GameObject target, string animationId)
        {
            target.GetComponent<Animation>().Play(animationId);
        }
    }
}
