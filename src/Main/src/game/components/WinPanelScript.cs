using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.components
{
    /// <summary>
    /// Marked obsolete as an error, so any code that still refers to this class fails to compile.
    /// </summary>
    [System.Obsolete("XY Not used anymore", true)]
    public class WinPanelScript : MonoBehaviour {
    }
}
