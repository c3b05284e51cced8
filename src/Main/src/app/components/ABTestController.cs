/*
 * Every query answers no: InitTesting does nothing, and TryToRemove and IsTestActive return false
 * for any test passed, null included.
 */
using UnityEngine;


using Assets.Main.src.app.model;
using Assets.Main.src.app.screens;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;

namespace Assets.Main.src.app.components
{
    public static class ABTestController
    {
        public static void InitTesting()
        {
        }

        public static bool TryToRemove(ABTestVO test)
        {
            return false;
        }

        public static bool IsTestActive( ABTestVO testId )
        {
            return false;
        }
    }
}
