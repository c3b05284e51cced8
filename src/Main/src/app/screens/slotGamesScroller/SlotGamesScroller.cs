/*
 * Lays out slot game tiles in a horizontally scrolling grid of two rows and routes their button
 * clicks. Init hides the three template prefabs and calls OpenCategory. OpenCategory either
 * redraws the current tiles or, when the category or selected slot id has changed, moves the tiles
 * into a reuse cache, places a tile for each definition in DrawView and scrolls to the selected
 * tile. Tiles are matched in the cache by _SlotId, so a slot's tile is built and wired once.
 * Update saves the content position for each category every frame, and DrawView restores it when
 * that category is drawn again.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.Main.src.app.screens.levelScreen;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.slotGamesScroller
{
    public class SlotGamesScroller : MonoBehaviour
    {
        /// <summary>
        /// Only CATEGORY_ALL is used here, and GetSlotsInCategory ignores the id it gets, so every
        /// category shows the same definitions while keeping its own saved scroll position.
        /// </summary>
        public const string CATEGORY_ALL = "all";
        public const string CATEGORY_JACKPOT = "jackpot";
        public const string CATEGORY_FEATURED = "featured";
		
        /// <summary>
        /// Templates cloned for each tile according to its layout type through GetTypePredab; Init
        /// deactivates them so that only the clones are shown.
        /// </summary>
        public SlotGameItem _PrefabItemNormal;
        public SlotGameItem _PrefabItemBig;
        public SlotGameItem _PrefabItemMega;

        /// <summary>
        /// Tiles currently placed in the scroll container, in placement order.
        /// </summary>
        private List<SlotGameItem> m_SlotGamesView;
        /// <summary>
        /// Hidden tiles that ClearView keeps for reuse; DrawView takes a tile back out when it
        /// draws a definition with the same _SlotId.
        /// </summary>
        private List<SlotGameItem> m_CachcedCityShopItemsView;

        /// <summary>
        /// Set only from Init's first argument and read back through GetSelectedSlot; it does not
        /// drive the scroll selection.
        /// </summary>
        private string m_selectSlot;

        public GameObject _ScrollContainer;
        public ScrollRect _ScrollRect;
        
        /// <summary>
        /// OpenCategory compares the category and the selected id together to choose between a
        /// plain redraw and a full rebuild.
        /// </summary>
        private string m_CurrentCategory;
        private string m_SelectSlotId;

        /// <summary>
        /// Content anchored position for each category id, written every frame by Update.
        /// </summary>
        private Dictionary<string, Vector2> m_lastPosition = new Dictionary<string, Vector2>();

        private void Awake()
        {
            m_SlotGamesView = new List<SlotGameItem>();
            m_CachcedCityShopItemsView = new List<SlotGameItem>();
        }

        public void Init(params object[] initParams)
        {
            _ScrollRect.enabled = true;
            
            m_selectSlot = null;

            if (initParams != null && initParams.Length > 0)
            {
                // The first argument must be a string or null, because any other type makes this
                // cast throw.
                m_selectSlot = (string) initParams[0];
            }

            _PrefabItemNormal.gameObject.SetActive(false);
            _PrefabItemBig.gameObject.SetActive(false);
            _PrefabItemMega.gameObject.SetActive(false);
            
            // The selection is null here, so if the last draw was of the all category with no
            // selection, Init only redraws the existing tiles.
            OpenCategory(CATEGORY_ALL, null);
        }

        public string GetSelectedSlot()
        {
            return m_selectSlot;
        }

        public void OpenCategory(string category, string selectSlotId)
        {
            // With the same category and selected id, the tiles are kept and only refreshed, and
            // the scroll position is left as it is.
            if (m_CurrentCategory == category && m_SelectSlotId == selectSlotId)
            {
                m_SlotGamesView.ForEach(x =>
                {
                    RedrawItem(x);
                });

                return;
            }

            m_CurrentCategory = category;
            m_SelectSlotId = selectSlotId;
            
            // Clearing first puts every current tile into the cache so that DrawView can reuse it.
            ClearView();
            DrawView(GetSlotsInCategory(m_CurrentCategory));

            SelectSlot(m_SelectSlotId);
        }

        private void DrawView(List<SlotsDefinition> defs)
        {
            if (defs == null)
            {
                return;
            }

            // Tiles are placed in ascending _Ordering, so earlier definitions take the leftmost
            // free cells.
            defs = defs.OrderBy(x => x._Ordering).ToList();

            // The column step is sizeX plus paddingX, which is 285, and the row step sizeY is also
            // 285; positions are local to the scroll container.
            const float paddingX = 120f;
            const float sizeX = 165f;
            const float sizeY = 165 + paddingX;
            
            // Occupancy grid of 150 columns with two rows each, where true marks a free cell.
            List<List<bool>> allPlaceForUsed = new List<List<bool>>();

            for (int i = 0; i < 150; i++)
            {
                allPlaceForUsed.Add(new List<bool>());
                
                allPlaceForUsed[i].Add(true);
                allPlaceForUsed[i].Add(true);
            }
            
            for (int i = 0; i < defs.Count; i++)
            {
                SlotsDefinition definition = defs[i];
                
                SlotGameItem item = m_CachcedCityShopItemsView.Find(x => x._SlotId == definition._SlotId);
                
                if (item == null)
                {
                    // A new tile's listeners capture this definition once; a reused tile keeps the
                    // definition and listeners it was given when it was created.
                    item = Instantiate(GetTypePredab(definition._Type).gameObject).GetComponent<SlotGameItem>();

                    item.SetDefinition(definition);

                    item._PlayButton.CLICK.AddListener(() =>
                    {
                        ItemPlayButtonClick(definition);
                    });
                    
                    item._MoreInfoButton.CLICK.AddListener(() =>
                    {
                        LevelScreenView.Instance._CurrentSlotsDefinition = definition;
                        ScreenHolder.Instance.ShowScreen("PayTablePopup");
                        SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
                        AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    });
                }
                else
                {
                    m_CachcedCityShopItemsView.Remove(item);
                }

                float positionX = 0;
                float positionY = 0;
                
                int current_index_i = 0;
                int current_index_j = 0;

                // First-fit scan from column 0: a normal tile takes the top cell and then the
                // bottom cell of the first column with room, a big tile needs a column with both
                // cells free, and a mega tile needs that column and the next one fully free. For
                // example, normal, normal, big, normal go to column 0 top, column 0 bottom, column
                // 1 and column 2 top.
                for (int j = 0; j < allPlaceForUsed.Count; j++)
                {
                    if (definition._Type == SlotsDefinition.TYPE_NORMAL)
                    {
                        if (allPlaceForUsed[j][0])
                        {
                            allPlaceForUsed[j][0] = false;
                            current_index_i = j;
                            current_index_j = 0;
                            break;
                        }
                        
                        if (allPlaceForUsed[j][1])
                        {
                            allPlaceForUsed[j][1] = false;
                            current_index_i = j;
                            current_index_j = 1;
                            break;
                        }
                    }
                    
                    if (definition._Type == SlotsDefinition.TYPE_BIG)
                    {
                        if (allPlaceForUsed[j][0] && allPlaceForUsed[j][1])
                        {
                            allPlaceForUsed[j][0] = false;
                            allPlaceForUsed[j][1] = false;
                            current_index_i = j;
                            current_index_j = 0;
                            break;
                        }
                    }
                    
                    if (definition._Type == SlotsDefinition.TYPE_MEGA)
                    {
                        if (allPlaceForUsed[j][0] && allPlaceForUsed[j][1] && allPlaceForUsed[j + 1][0] && allPlaceForUsed[j + 1][1])
                        {
                            allPlaceForUsed[j][0] = false;
                            allPlaceForUsed[j][1] = false;
                            allPlaceForUsed[j + 1][0] = false;
                            allPlaceForUsed[j + 1][1] = false;
                            current_index_i = j;
                            current_index_j = 0;
                            break;
                        }
                    }
                }
                
                // For example, column 2 and row 1 give a position of (570, -285).
                positionX = (current_index_i) * (sizeX + paddingX);
                positionY = (current_index_j) * sizeY * -1;
                
                m_SlotGamesView.Add(item);
                
                item.transform.SetParent(_ScrollContainer.transform);
                item.transform.localPosition = new Vector3(positionX, positionY, 0);
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);

                RedrawItem(item);
            }
            
            // Counts columns from the left up to the first one with a free top cell. A tile is
            // never placed only in a bottom cell, so this count is the filled width.
            int lastIndex = 0;

            for (int i = 0; i < allPlaceForUsed.Count; i++)
            {
                bool firstLine = allPlaceForUsed[i][0];
                
                if (!firstLine)
                {
                    lastIndex++;
                }
                else
                {
                    break;
                }
            }

            // The width is 285 for each filled column plus 20, so three filled columns give 875;
            // the height is fixed at 290.
            _ScrollRect.content.sizeDelta = new Vector2((paddingX + sizeX) * lastIndex + 20, 290);

            // The first visit to a category starts at the left edge; later visits restore the
            // position that Update last stored.
            if (!m_lastPosition.ContainsKey(m_CurrentCategory))
            {
                m_lastPosition[m_CurrentCategory] = _ScrollRect.content.anchoredPosition = new Vector2(0, 0);
            }
            else
            {
                _ScrollRect.content.anchoredPosition = m_lastPosition[m_CurrentCategory];
            }

            // Moves the content one unit to the right after placing or restoring it.
            _ScrollRect.content.anchoredPosition += new Vector2(1,0);
        }

        private void RedrawItem(SlotGameItem item)
        {
            item.Redraw();
        }

        private void ItemPlayButtonClick(SlotsDefinition definition)
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Players below the slot's _LevelNeed get the level popup and stay on this screen.
            if (definition._LevelNeed > ProfileHelper.GetPlayerLevel())
            {
                ScreenHolder.Instance.ShowScreen("NeedLevelPopup", definition._LevelNeed, string.Format("You need Level {0}.\n Keep playing!", definition._LevelNeed));
                return;
            }

            LevelScreenView.Instance._CurrentSlotsDefinition = definition;
            // Closes the top popup before opening the level screen for the chosen definition.
            ScreenHolder.Instance.CloseLastPopup(false);
            ScreenHolder.Instance.ShowScreen("LevelScreen");
        }

        private void Update()
        {
            // Runs every frame so the stored position follows the player's scrolling; DrawView
            // reads it back when the category is drawn again.
            m_lastPosition[m_CurrentCategory] = _ScrollRect.content.anchoredPosition;
        }

        private void ClearView()
        {
            for (int i = 0; i < m_SlotGamesView.Count; i++)
            {
                SlotGameItem item = m_SlotGamesView[i];
                m_CachcedCityShopItemsView.Add(item);

                // The tile is moved under this component and deactivated, so it leaves the scroll
                // content but is kept for reuse.
                item.transform.SetParent(transform);
                item.gameObject.SetActive(false);
            }
            
            m_SlotGamesView.Clear();
        }

        private void SelectSlot(string selectSlotId)
        {
            if (selectSlotId != null)
            {
                SlotGameItem item = m_SlotGamesView.Find(x => x._SlotId == selectSlotId);
                if (item != null)
                {
                    // Scrolls so that the tile's left edge sits at the content origin; a tile at x
                    // 570 gives an anchored x of -570. An id with no tile on screen leaves the
                    // position unchanged.
                    _ScrollRect.content.anchoredPosition = new Vector2(-item.gameObject.transform.localPosition.x, 0);
                }
            }
        }

        private List<SlotsDefinition> GetSlotsInCategory(string categoryId)
        {
            return SlotsFactory.GetDefinitions();
        }

        public SlotGameItem GetTypePredab(string type)
        {
            if (type == SlotsDefinition.TYPE_NORMAL)
                return _PrefabItemNormal;

            if (type == SlotsDefinition.TYPE_BIG)
                return _PrefabItemBig;

            if (type == SlotsDefinition.TYPE_MEGA)
                return _PrefabItemMega;
            
            // Unknown types fall back to the normal prefab.
            return _PrefabItemNormal;
        }
    }
}
