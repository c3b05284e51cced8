using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.miniGames.kosiky {
    /// <summary>
    /// Shows a credit amount and flies up to one fruit image per AddFruit call into its slot. Init
    /// must run first: it sets the text and hides every fruit and the frame. Each AddFruit reveals
    /// the next hidden fruit at the given world position, fades it in and moves it to its parent
    /// while halving its size. Calls beyond the number of images do nothing.
    /// </summary>
    public class FruitContainerScript : MonoBehaviour {
        public List<GameObject> FruitImages;

        private int FruitCount;

        public  Text WinCreditsText;
        public  long WinCredits;
        
        public Image Ramcek;
        
        public void Init(long winCredits) {
            
            WinCredits = winCredits;
            
            // Formats with thousands separators and no decimals, for example 1234567 as
            // $1,234,567.
            WinCreditsText.text = string.Format("${0:#,##0}",winCredits);
            
            FruitCount = 0;
            foreach(GameObject go in FruitImages) {
                go.SetActive(false);
            }
            Ramcek.gameObject.SetActive(false);

        }
        
        public void AddFruit(Vector3 fromPosition) {

            // Once all images are in use, further fruits are ignored.
            if(FruitCount >= FruitImages.Count) {
                return;
            }

            FruitImages[FruitCount].SetActive(true);
            
            FruitImages[FruitCount].transform.position = fromPosition;
            FruitImages[FruitCount].transform.localScale = Vector3.one;

            Sequence sequence = DOTween.Sequence();
            // Timeline: instantly transparent, fades in from 0.1 s to 0.5 s, then from 0.6 s moves
            // to its parent and shrinks to half over one second.
            sequence.Insert(0f, FruitImages[FruitCount].GetComponent<Image>().DOFade(0,0.01f));
            sequence.Insert(0.1f, FruitImages[FruitCount].GetComponent<Image>().DOFade(1,0.4f));
            sequence.Insert(.6f, FruitImages[FruitCount].transform.DOMove(FruitImages[FruitCount].transform.parent.position, 1, false));
            sequence.Insert(.6f, FruitImages[FruitCount].transform.DOScale(new Vector3(.5f,.5f,.5f), 1));

            FruitCount++;
        }
    }
}
