/*
 * Shows one slot game entry. SetDefinition must run first: it stores the definition, loads the
 * icon, sizes it to the sprite and sets the title. Redraw then tints the icon and shows the
 * required level while the player is below it. It also shows a notification for unlocked games
 * that have zero recorded spins, except for the "SlotDefMultiplay" id.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.slotGamesScroller
{
    public class SlotGameItem : MonoBehaviour
    {

        public utils.SaveMouseDown _MoreInfoButton;
        public utils.SaveMouseDown _PlayButton;
        public Text _TittleText;
        public Text _NeedLevelText;
        public Image _Icon;
        public GameObject _Notification;

        SlotsDefinition m_Definition;

        public GameObject _NeedLevel;

        [HideInInspector]
        public string _SlotId;

        DynamicMaterial m_DynamicMaterial;

        public void SetDefinition(SlotsDefinition def)
        {
            m_Definition = def;
            _SlotId = def._SlotId;
            Sprite sprite = LoadResourcesCache.Instance.Load<Sprite>(def._SpriteIconURL);
            _Icon.sprite = sprite;
            _Icon.SetNativeSize();
            // The icon is sized to the sprite's rect in pixels; a sprite that fails to load makes
            // sprite.rect throw here.
            _Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            _TittleText.text = def._Tittle;


        }

        public void Redraw()
        {
            // The game is locked only when the required level is strictly greater than the
            // player's: a required level of 5 with a player at level 5 is unlocked.
            bool need = m_Definition._LevelNeed > ProfileHelper.GetPlayerLevel();

            _NeedLevel.gameObject.SetActive(need);
            if (need)
            {
                // The material component is added the first time the item is locked and reused
                // after that; an item that was never locked has no component.
                if (m_DynamicMaterial == null)
                {
                    m_DynamicMaterial = _Icon.gameObject.AddComponent<DynamicMaterial>();
                    m_DynamicMaterial.Init();
                }
                m_DynamicMaterial.SetColor(ColorHelper.HexToColor("0F2154FF"));
                m_DynamicMaterial.SetGrey(1);
                m_DynamicMaterial.SetHue(-0.09f);
                m_DynamicMaterial.SetBrightness(-0.042f);
                m_DynamicMaterial.SetBrightnessMultiply(1);

            }
            else if (m_DynamicMaterial != null)
            {
                // Resets the tint to neutral values so that an item locked on an earlier Redraw
                // looks normal once it is unlocked.
                m_DynamicMaterial.SetColor(Color.white);
                m_DynamicMaterial.SetGrey(0);
                m_DynamicMaterial.SetHue(0);
                m_DynamicMaterial.SetBrightness(0);
                m_DynamicMaterial.SetBrightnessMultiply(0);
                
            }
            _NeedLevelText.text = m_Definition._LevelNeed.ToString();

            // The notification requires all three conditions: the game is unlocked, its spin count
            // is zero and its id is not "SlotDefMultiplay".
            _Notification.SetActive(!need && ProfileHelper.GetSlotsStats(m_Definition._SlotId).Spins == 0 && m_Definition._SlotId != "SlotDefMultiplay");
        }
    }
}
