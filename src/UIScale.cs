/*
 * Pulses the object by scaling it to 1.5 and back, each half taking 1 s, without end, until Stop
 * resets it.
 */
using DG.Tweening;
using UnityEngine;

public class UIScale : MonoBehaviour
{
    Tween t;
    public void Begin()
    {
        t = this.transform.DOScale(1.5f, 1f).SetLoops(-1, LoopType.Yoyo);
    }
    public void Stop()
    {
        t.Kill();
        this.transform.localScale = new Vector3(1, 1, 1);
    }
}
