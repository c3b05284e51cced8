/*
 * Deactivates its game object on Awake and on every inspector change, including in edit mode;
 * _OnlyEditorMode is not consulted.
 */
using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

namespace Assets.Main.src.app.screens.cityBuilder.view
{
    [ExecuteInEditMode]
    public class VisibleInEditorMode : MonoBehaviour
    {
        private RendererWrapper m_Wraper;
        public bool _OnlyEditorMode = true;

        private void Awake()
        {
            Refresh();
        }

        void OnValidate()
        {
            Refresh();
        }

        public void Refresh()
        {
            gameObject.SetActive(false);
        }
    }
}
