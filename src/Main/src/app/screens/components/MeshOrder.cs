/*
 * Copies SortLayer into this object's Renderer sortingOrder at Start and on every Update, in edit
 * mode too, so inspector changes show at once; objects without a Renderer are left alone.
 */
using UnityEngine;

namespace Assets.Main.src.app.screens.components
{
    [ExecuteInEditMode]
    public class MeshOrder : MonoBehaviour
    {
        public int SortLayer;

        void Start()
        {
            var rend = gameObject.GetComponent<Renderer>();

            if (rend != null)
            {
                rend.sortingOrder = SortLayer;
            }
        }
        void Update()
        {
            var rend = gameObject.GetComponent<Renderer>();

            if (rend != null)
            {
                rend.sortingOrder = SortLayer;
            }
        }
    }
}
