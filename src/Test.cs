/*
 * Debug component: a button click spawns 15 pooled coins at random delays, and pointer and
 * lifecycle events are written to the log.
 */
using System.Xml.Serialization;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.utils.graphics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Test : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Button btn;

    void Start()
    {
        btn.onClick.AddListener(click);
    }

    public void click()
    {
        Log.Debug("Click");
        // The int overload of Random.Range excludes its max, so x falls in -400..399 and y in
        // -240..239. All 15 coins share this start point.
        Vector3 start = new Vector3(UnityEngine.Random.Range(-400, 400), UnityEngine.Random.Range(-240, 240));

        for (int i = 0; i < 15; i++)
        {
            // Each coin is scheduled with a delay from 0 to 0.5, then taken from the pool,
            // unparented and sent from the start point to this object's position.
            CallBackManager.Instance.AddCallBack(UnityEngine.Random.value * 0.5f, () =>
            {
                var poolable = ObjectFactoryGO._getNewObject("Prefabs/CoinPoolable");
                poolable.gameObject.transform.SetParent(null);
                poolable.GetComponent<MoveFromCircle>().Init(start, transform.position);
            }); 
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Log.Debug("OnPointerDown", eventData.position, eventData.pointerPressRaycast, eventData.pointerCurrentRaycast, eventData.pointerEnter, eventData.button);
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        Log.Debug("OnPointerUp", eventData.position, eventData.pointerPressRaycast, eventData.pointerCurrentRaycast, eventData.pointerEnter, eventData.button);
    }


    public void OnPointerExit(PointerEventData eventData)
    {

    }


    void OnValidate()
    {
        // Unity also calls OnValidate in the editor when values change, so only active and enabled
        // instances log here.
        if (isActiveAndEnabled)
        {
            Log.Debug("OnValidate");
        }
    }

    void OnEnable()
    {
        Log.Debug("OnEnable");
    }


    void OnDisable()
    {
        Log.Debug("OnDisable");
    }


    void OnDestroy()
    {
        Log.Debug("OnDestroy");
    }

}
