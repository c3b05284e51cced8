using UnityEngine ;

namespace Assets.Main.src.app.components
{
	/// <summary>
	/// Helper class for destroying the non active particle systems
	/// </summary>
    public class ParticleSystemAutoDestroy : MonoBehaviour
    {
        private ParticleSystem ps ;

        public void Start()
        {
            this.ps = this.GetComponent<ParticleSystem>() ;
        }

        public void Update()
        {
            // The null check covers objects that have no ParticleSystem, which then simply stay
            // alive.
            if (this.ps && !this.ps.IsAlive())
            {
                Destroy (this.gameObject) ;
            }
        }
    }
}
