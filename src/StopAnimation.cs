/*
 * Fades the attached Image to transparent white and back, once a second, forever.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StopAnimation : MonoBehaviour
{
    void Start()
    {
        var image = GetComponent<Image>();
        image.DOColor(new Color(1,1,1,0),1f).SetLoops(-1,LoopType.Yoyo).Play();
    }

    
}
