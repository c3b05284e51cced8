using UnityEngine;

namespace Assets.Main.src.core.utils
{
    /// <summary>
    /// The fire over a winning Sizzling symbol: while enabled it loops m_Sprites at _Fps on its own
    /// SpriteRenderer, and while disabled the fire is hidden. Clearing _setAtlases makes the next
    /// frame start the sheet again from its first sprite.
    /// </summary>
    public class FireSpriteSheet : UpdateInEditor
    {
        public Sprite[] m_Sprites;
        public int _Fps = 30;
        /// <summary>
        /// True once the sheet has been started; SizzlingValecItemScript clears it before each
        /// showing.
        /// </summary>
        public bool _setAtlases;

        private SpriteRenderer m_Renderer;
        private float m_CurrentTime;

        private void Awake()
        {
            m_Renderer = GetComponent<SpriteRenderer>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_Renderer.enabled = true;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            m_Renderer.enabled = false;
        }

        protected override void Update2()
        {
            if (m_Sprites == null || m_Sprites.Length == 0) return;

            if (!_setAtlases)
            {
                m_CurrentTime = 0;
                _setAtlases = true;
            }
            else
            {
                // Counted in frames and wrapped, so the sheet loops.
                m_CurrentTime = Mathf.Repeat(m_CurrentTime + GetDeltaTime() * _Fps, m_Sprites.Length);
            }

            m_Renderer.sprite = m_Sprites[(int)m_CurrentTime % m_Sprites.Length];
        }
    }
}
