/*
 * Drives one spinning column of items. The items scroll vertically every frame and wrap from one
 * end to the other, getting a new type each time they wrap. Rotate starts the spin and Stop
 * switches it to a finishing phase. In that phase, wrapped items take their types from the list
 * given to SetLastItems. Once that list is used up, the items are sorted by height and tweened
 * onto whole rows, and SignalRotationFinished is raised. Optional static items and click buttons
 * sit on the visible rows and map to the moving items one index higher.
 */
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Assets.Main.src.app.extensions.sampleextensions;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.Main.src.app.utils;
using Assets.Main.src.app.model;
using Assets.External_Assets.Utils.sound;
using Assets.Main.src.game.engines;


namespace Assets.Main.src.game.engines
{
    public class ValecScript : MonoBehaviour 
    {
        /// <summary>
        /// Types handed out in order while spinning; the index wraps back to 0 once it reaches
        /// Count.
        /// </summary>
        public List<int> _rotateItemsTypes;
        /// <summary>
        /// Types handed out one per wrapped item after Stop; the last one handed out triggers the
        /// settle animation.
        /// </summary>
        public List<int> _lastItemsTypes;
        public GameObject StaticItemsHolder;
		/// <summary>
		/// The sign sets the direction: positive moves items down and negative moves them up; at
		/// zero nothing moves or wraps.
		/// </summary>
		public float _speed = 1;
        
        /// <summary>
        /// Holds valecHeight + 2 moving items, with one spare row below row 0 and one above the top
        /// visible row.
        /// </summary>
        public List<IValecItemScript> _valecItems = new List<IValecItemScript>();
        public List<IValecItemScript> _staticItems = new List<IValecItemScript>();

        private string _prefabId = string.Empty;

        private int _itemHeight;
        private int _valecHeight;

        private int _currentRotateTypeIndex = 0;
        private int _currentLastItemTypeIndex = 0;

        private bool _canRotate;

        /// <summary>
        /// True between Stop and the moment the final type is handed out; Update keeps moving items
        /// during this phase.
        /// </summary>
        private bool _canFinishRotation = false;
        public bool _spinCompleteed = false;

        public Signal<ValecScript> SignalRotationFinished = new Signal<ValecScript>();
        public Signal<IValecItemScript> SignalValecItemClick = new Signal<IValecItemScript>();
        public List<SaveMouseDown> DebugButtonsList;
        
        /// <summary>
        /// Clear runs first, so calling Init again replaces every pooled item and button instead of
        /// adding to them.
        /// </summary>
        public void Init(string prefabId, int itemHeight, int valecHeight, bool createStaticItems = false, bool createDebugButtons = false)
        {
            _prefabId = prefabId;
            _itemHeight = itemHeight;
            _valecHeight = valecHeight;

            Clear();

            for (var i = 0; i < valecHeight + 2; i++)
            {
                var item = ObjectFactoryGO._getNewObject(_prefabId).gameObject.GetComponent<IValecItemScript>();
                item.Item.transform.SetParent(this.gameObject.transform, false);
                // With itemHeight 100 and valecHeight 3, the five items start at y = -100, 0, 100,
                // 200, 300.
                item.Item.transform.localPosition = new Vector3(0f, i * _itemHeight - _itemHeight, 0f);
                item.Item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.SetType(GetNextType());
                item.SetIsStatic(false);
                _valecItems.Add(item);
            }

            if (createStaticItems == true)
            {
                // Static items cover only the visible rows 0..valecHeight-1, start hidden with
                // type 0, and are shown later by PinItemToStatic.
                for (var i = 0; i < valecHeight; i++)
                {
                    var item = ObjectFactoryGO._getNewObject(_prefabId).gameObject.GetComponent<IValecItemScript>();
                    item.Item.transform.SetParent(StaticItemsHolder.transform, false);
                    item.Item.transform.localPosition = new Vector3(0f, i * _itemHeight, 0f);
                    item.Item.transform.localScale = new Vector3(1f, 1f, 1f);
                    item.SetType(0);
                    item.SetIsStatic(true);
                    item.Item.SetActive(false);
                    _staticItems.Add(item);
                }
            }

            if (createDebugButtons == true)
            {
                for (var i = 0; i < valecHeight; i++)
                {
                    var button = new GameObject
                    (
                        "Button " + i,
                        typeof(RectTransform),
                        typeof(BoxCollider2D),
                        typeof(SaveMouseDown)
                    );
                    button.transform.SetParent(StaticItemsHolder.transform, false);
                    button.transform.localPosition = new Vector3(0f, i * _itemHeight, -91f);
                    button.transform.localScale = new Vector3(1f, 1f, 1f);
                    button.GetComponent<BoxCollider2D>().size = new Vector2(_itemHeight, _itemHeight);
                    var mouseDown = button.GetComponent<SaveMouseDown>();
                    // The copy gives each listener its own row number; capturing i directly would
                    // hand every listener the same final value.
                    var index = i;
                    mouseDown.CLICK.AddListener(() => { HandlerSignalValecItemClick(index); });
                    DebugButtonsList.Add(mouseDown);
                }
            }
        }

        private void HandlerSignalValecItemClick(int buttonIndex)
        {
            // Moving item 0 sits one row below the visible area, so button i maps to item i + 1.
            // This holds while the list is ordered by height, as it is after Init or a settled
            // spin.
            this.SignalValecItemClick.Dispatch(_valecItems[buttonIndex + 1]);
        }

        private int GetNextType()
        {
            int type = 0;

            // Finishing phase: the next item that wraps takes the next queued final type.
            if (_canFinishRotation == true)
            {
                type = _lastItemsTypes[_currentLastItemTypeIndex];
                _currentLastItemTypeIndex += 1;
                // The last final type has just been used, so the spin settles instead of handing
                // out more types.
                if (_currentLastItemTypeIndex >= _lastItemsTypes.Count)
                {
                    _currentLastItemTypeIndex = 0;
                    // Wrapping leaves the list out of height order; sorting restores the order
                    // that the button and pin index math relies on.
                    _valecItems.Sort((x, y) => x.Item.transform.localPosition.y.CompareTo(y.Item.transform.localPosition.y));
                    _canFinishRotation = false;

                    var seq = DOTween.Sequence();
                    seq.SetId("LevelEngineTweensId");
                    for (int i = 0; i < _valecItems.Count; i++)
                    {
                        // Each item snaps to row i * itemHeight - itemHeight with a short
                        // overshooting ease, matching the layout Init created.
                        seq.Insert(0f, _valecItems[i].Item.transform.DOLocalMoveY(i * _itemHeight - _itemHeight, 0.3f, false).SetEase(Ease.OutBack, 5f));
                    }
                    // Listeners are told about the finish, and _spinCompleteed is set, only after
                    // the snap tween ends rather than at Stop.
                    seq.OnComplete(() => 
                    {
                        this.SignalRotationFinished.Dispatch(this);
                        _spinCompleteed = true;
                    }); 
                    SoundManager.StopSFXObject(this.gameObject);
                    SoundManager.PlaySFX(SoundModel.Instance.ValecStop, prio: float.MaxValue, maxVol: float.MaxValue);
                }
            }
            else
            {
                // The index is checked before it is read, so shrinking _rotateItemsTypes between
                // calls cannot read past its end.
                if (_currentRotateTypeIndex >= _rotateItemsTypes.Count)
                {
                    _currentRotateTypeIndex = 0;
                }
                type = _rotateItemsTypes[_currentRotateTypeIndex];
                _currentRotateTypeIndex += 1;
            }
            
            return type;
        }

        public void Clear()
        {
            for (var i = _valecItems.Count - 1; i >= 0; i--)
            {
                _valecItems[i].Item.GetComponent<PoolableItemGO>()._destroy();
                _valecItems.Remove(_valecItems[i]);
            }

            for (var i = _staticItems.Count - 1; i >= 0; i--)
            {
                _staticItems[i].Item.GetComponent<PoolableItemGO>()._destroy();
                _staticItems.Remove(_staticItems[i]);
            }

            for (var i = DebugButtonsList.Count - 1; i >= 0; i--)
            {
                DebugButtonsList[i].CLICK.RemoveListenerAll();
                UnityEngine.Object.Destroy(DebugButtonsList[i].gameObject);
                DebugButtonsList.Remove(DebugButtonsList[i]);
            }
        }

        public void SetLastItems(List<int> lastItemsTypes)
        {
            // The caller's list is copied, then one type taken from the normal sequence is
            // appended. The settle therefore happens on the wrap after the last requested type is
            // placed.
            _lastItemsTypes = lastItemsTypes.ToList();
            _lastItemsTypes.Add(GetNextType());
        }

        public void Rotate(int speed = 13)
        {
            // A second Rotate during a spin or finish is ignored, so it cannot reset speed
            // mid-stop.
            if (this._canRotate == true || this._canFinishRotation == true) return;
            this._speed = speed;
            this._canRotate = true;
            this._spinCompleteed = false;
        }

        public void Stop()
        {
            // Only the first Stop counts; clearing _canRotate while _canFinishRotation stays set
            // keeps items moving until the final types run out.
            if (this._canFinishRotation == true) return;

            this._canRotate = false;
            this._canFinishRotation = true;
        }

        void LimitPositions()
        {
            if (this._speed > 0)
            {
                for (var i = 0; i < _valecItems.Count; i++)
                {
                    // With itemHeight 100 and valecHeight 3, an item at y -105 moves up by 500 to
                    // 395 and gets a new type.
                    if (_valecItems[i].Item.transform.localPosition.y < -this._itemHeight)
                    {
                        _valecItems[i].Item.transform.localPosition = _valecItems[i].Item.transform.localPosition + new Vector3(0, (this._valecHeight + 2) * this._itemHeight, 0);
                        _valecItems[i].SetType(GetNextType());
                    }
                }
            }
            else if (this._speed < 0)
            {
                for (var i = 0; i < _valecItems.Count; i++)
                {
                    // The mirror case for upward motion: past the top row (300 in the example),
                    // the item drops by 500.
                    if (_valecItems[i].Item.transform.localPosition.y > this._valecHeight * this._itemHeight)
                    {
                        _valecItems[i].Item.transform.localPosition = _valecItems[i].Item.transform.localPosition - new Vector3(0, (this._valecHeight + 2) * this._itemHeight, 0);
                        _valecItems[i].SetType(GetNextType());
                    }
                }
            }
        }

        public IValecItemScript PinItemToStatic(IValecItemScript valecItem)
        {
            // Index 0 is the hidden spare row and -1 means not found; both return null. Otherwise
            // the item at index k pins the static item at k - 1, which sits on the same row.
            if (_valecItems.IndexOf(valecItem) > 0)
            {
                var staticItem = _staticItems[_valecItems.IndexOf(valecItem) - 1];
                staticItem.SetType(valecItem._type);
                staticItem.Item.SetActive(true);
                return staticItem;
            }
            return null;
        }

        public void ClearStaticItems()
        {
            // Hides every static item and resets its type to 0, returning the static items to
            // their state after Init.
            foreach (var staticItem in _staticItems)
            {
                staticItem.Item.SetActive(false);
                staticItem.SetType(0);
            }
        }

        void Update()
        {
            if (_canRotate == true || _canFinishRotation == true)
            {
                // At speed 13, itemHeight 100 and a 0.016 s frame, items move 20.8 units. The
                // clamp caps a long frame at 70 units so items cannot skip past the wrap limits in
                // one step.
                var offsetY = Time.smoothDeltaTime * _itemHeight * _speed;
                var maxOffsetY = 70;
                offsetY = Mathf.Clamp(offsetY, -maxOffsetY, maxOffsetY);
                for (var i = 0; i < _valecItems.Count; i++)
                {
                    _valecItems[i].Item.transform.localPosition = _valecItems[i].Item.transform.localPosition - new Vector3(0, offsetY);
                }

                // The wrap check runs after the move in the same frame, so no item is drawn beyond
                // the wrap limits.
                LimitPositions();
            }
        }
    }
}
