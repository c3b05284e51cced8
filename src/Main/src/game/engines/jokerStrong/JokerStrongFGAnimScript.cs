/*
 * Flies a single Image object from its current spot onto a reel item, spinning and pulsing it on
 * the way, and when the move ends turns that item into a Joker and hides the image. The script
 * remembers the last targeted item and the type it had before the visit. The next MoveToItem first
 * puts that item back to its saved type, so only the latest target stays a Joker. SetPosition
 * places the image and clears that memory, so no earlier item is restored afterwards.
 */
using Assets.Main.src.app.model;
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Main.src.game.engines.jokerStrong
{
    public class JokerStrongFGAnimScript : MonoBehaviour
    {
        public GameObject Image;
        /// <summary>
        /// Item visited by the previous MoveToItem, or null after SetPosition.
        /// </summary>
        private JokerStrongValecItemScript prewItem;
        /// <summary>
        /// Type the previous item had before it was turned into a Joker; it is written back on the
        /// next move.
        /// </summary>
        private int prewType = JokerStrongSymbols.Joker;

        void Start()
        {

        }

        public void SetPosition(Vector3 position)
        {
            prewItem = null;
            prewType = JokerStrongSymbols.Joker;
            Image.transform.position = position;

        }

        public void MoveToItem(JokerStrongValecItemScript item)

        {
            // Undo the earlier visit, even if its move already completed and set it to Joker.
            if (prewItem != null)
            {
                prewItem.SetType(prewType);

            }
            prewItem = item;
            // Captured before MoveComplete overwrites the item's type with Joker.
            prewType = item._type;
            Image.SetActive(true);
            // Direction from the image to the target, which picks the spin axis below.
            Vector3 kam = item.transform.position - Image.transform.position;

            // A horizontal offset under 0.2 counts as a vertical move and spins about x. For
            // example, dx 0.1 and dy 1 gives a -360 degree turn about x, while dx -2 gives +360
            // about y.
            if (Math.Abs(kam.x) < 0.2f)
            {
                if (kam.y > 0)
                {
                    Image.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    Image.transform.DORotate(new Vector3(-360, 0, 0), 0.5f, RotateMode.FastBeyond360);
                }
                else
                {
                    Image.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                    Image.transform.DORotate(new Vector3(360, 0, 0), 0.5f, RotateMode.FastBeyond360);
                }

            }
            else if (kam.x > 0)
            {
                Image.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                Image.transform.DORotate(new Vector3(0, -360, 0), 0.5f, RotateMode.FastBeyond360);
            }
            else
            {
                Image.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
                Image.transform.DORotate(new Vector3(0, 360, 0), 0.5f, RotateMode.FastBeyond360);
            }

            // Grows to 1.2 over 0.25 s and shrinks back, so the pulse spans the same 0.5 s as the
            // move.
            Image.transform.DOScale(1.2f, 0.25f).SetLoops(2, LoopType.Yoyo);
            Image.transform.DOMove(item.transform.position, 0.5f, false).OnComplete(() => { MoveComplete(item); });


        }

        private void MoveComplete(JokerStrongValecItemScript item)
        {
            item.SetType(JokerStrongSymbols.Joker);
            Image.SetActive(false);

        }



        void Update()
        {

        }

    }
}
