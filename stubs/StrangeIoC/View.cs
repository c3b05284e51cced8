// Stand-in for StrangeIoC's mediation View (strange.extensions.mediation.impl): src only names the namespace, so this is the smallest thing that makes it exist.
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
    }
}
