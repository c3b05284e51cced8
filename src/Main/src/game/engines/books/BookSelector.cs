/*
 * Places a fixed set of selector markers and looping particle effects under transforms the caller
 * passes in. Particles are reused round-robin, so the oldest one is moved when more are requested
 * than exist. Selectors are handed out once each, in order, until Clear takes everything back
 * under this object and hides it.
 */
using Assets.Main.src.app.extensions.sampleextensions;
using UnityEngine;
using Assets.External_Assets.Utils.pool.gameObject;
namespace Assets.Main.src.game.engines.books
{
    public class BookSelector : MonoBehaviour
    {
        public GameObject[] _BookSelector;
        public SpriteSheet[] _BookParticle;

        int m_index = 0;
        int  m_indexParticle = 0;

        /// <summary>
        /// The particle is moved under trans, shown and restarted from frame 0; with three
        /// particles, the fourth call reuses the first.
        /// </summary>
        public void AddEffect(Transform trans)
        {
            _BookParticle[m_indexParticle].gameObject.transform.SetParent(trans);
            _BookParticle[m_indexParticle].gameObject.transform.localPosition = new Vector3(0, 0, 0);
            _BookParticle[m_indexParticle].gameObject.SetActive(true);
            _BookParticle[m_indexParticle].GotoAndPlay(0);
            m_indexParticle++;

            if (m_indexParticle > _BookParticle.Length-1)
            {
                m_indexParticle = 0;
            }
        }
        
        /// <summary>
        /// Calls past the array length are ignored, but the counter still advances, so only Clear
        /// makes selectors available again.
        /// </summary>
        public void AddPosition(Transform trans)
        {
            if (m_index <= _BookSelector.Length-1)
            {
                _BookSelector[m_index].transform.SetParent(trans, false);
                _BookSelector[m_index].transform.localPosition = new Vector3(0, 0, 0);
                _BookSelector[m_index].SetActive(true);
            }

            m_index++;
        }

        /// <summary>
        /// Both counters reset and every object is moved back under this transform and hidden,
        /// ready to be used again.
        /// </summary>
        public void Clear()
        {
            m_index = 0;
            m_indexParticle = 0;

            foreach (GameObject t in _BookSelector)
            {
                t.transform.SetParent(this.transform, false);
                t.SetActive(false);
            }

            foreach (SpriteSheet t in _BookParticle)
            {
                t.gameObject.transform.SetParent(this.transform, false);
                t.gameObject.SetActive(false);
            }
        }
    }
}
