/*
 * Gives the particle renderer a shared material for _Texture, picked from four variants by
 * _Colorize and _BlendModeAdd and built from a named shader the first time it is asked for.
 * Materials are cached per texture in the static DICTONARY, so every instance with the same
 * texture and flags shares one Material. OnEnable finds the particle system and assigns the
 * material, and OnDisable clears it. When _AutoDestroy is set, Update destroys the GameObject once
 * the system is no longer alive.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Main.src.app.components
{
	/// <summary>
	/// Helper class for assigning shared materials to particle systems
	/// based on the blend and colorize mode of the texture
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
    [ExecuteInEditMode]
	public class ParticleSystemAdvanced: MonoBehaviour
    {
        private ParticleSystem m_ParticleSystem;
		public bool _BlendModeAdd;
		public bool _AutoDestroy = true;
		public bool _Colorize = true;
		public Texture2D _Texture;
		private Color? m_Inicialized = null;
		
		private void OnEnable()
        {
            Init();
            // Init must come first because Update reads m_ParticleSystem.
            Refresh();
        }
		public void Init()
		{
			if(m_Inicialized == null)
			{
				m_Inicialized = new Color();
			}
			
			m_ParticleSystem = GetComponent<ParticleSystem>();
		}
		
		
		private
		void OnDisable()
		{
			Renderer r = GetComponent<Renderer>();
			r.sharedMaterial = null ;
		}
		
		private
		void OnDestroy()
		{
			m_Inicialized = null;
		}
		
		private
		void Refresh()
		{
			// With no texture the renderer's current material is left as it is.
			if(_Texture != null)
			{
				if(!DICTONARY.ContainsKey(_Texture))
				{
					DICTONARY[_Texture] = new MaterialStorage();
				}
				
				MaterialStorage stor = DICTONARY[_Texture];
				
				Material mat;
				if(_Colorize)
				{
					if(_BlendModeAdd)
					{
						if(stor._ColorizeAdd == null)
						{
							mat = new Material( Shader.Find("ts/fast/ColorizeBasic") );
							mat.SetTexture ("_MainTex", _Texture);
							// Only the additive colorize variant sets MySrcMode and MyDstMode; the
							// normal colorize variant keeps the shader's own values.
							mat.SetInt("MySrcMode",5);
							mat.SetInt("MyDstMode",1);
							
							stor._ColorizeAdd = mat;
						}
						mat = stor._ColorizeAdd;
					}
					else
					{
						if(stor._ColorizeNormal == null)
						{
							mat = new Material( Shader.Find("ts/fast/ColorizeBasic") );
							mat.SetTexture ("_MainTex", _Texture);
							
							stor._ColorizeNormal = mat;
						}
						mat = stor._ColorizeNormal;
					}
				}
				else
				{
					if(_BlendModeAdd)
					{
						if(stor._Add == null)
						{
							mat = new Material( Shader.Find("ts/fast/SpriteAdd") );
							mat.SetTexture ("_MainTex", _Texture);
							
							
							stor._Add = mat;
						}
						mat = stor._Add;
					}
					else
					{
						if(stor._Normal == null)
						{
							mat = new Material( Shader.Find("ts/fast/SpriteAlpha") );
							mat.SetTexture ("_MainTex", _Texture);
							
							stor._Normal = mat;
						}
						mat = stor._Normal;
					}
                }
				Renderer r = GetComponent<Renderer>();
				r.sharedMaterial = mat ;
			}
		}
		
		public
		void Update()
		{
            bool playMode = true;
            // Because of ExecuteInEditMode this check can also run in the editor.
            if (playMode && _AutoDestroy && !m_ParticleSystem.IsAlive())
			{
				Destroy (gameObject);
			}
		}



        public static Dictionary<Texture2D, MaterialStorage> DICTONARY = new Dictionary<Texture2D, MaterialStorage>();
	}
	    public class MaterialStorage
	    {
	        public Material _Normal;
	        public Material _Add;
	        public Material _ColorizeAdd;
	        public Material _ColorizeNormal;
	    }
}
