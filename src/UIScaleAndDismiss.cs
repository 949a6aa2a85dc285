/*
 * Plays one scale tween to ScaleEndValue over Duration. With IsDismiss set, it then resets the
 * scale and hides the object. Stop ends the tween early and always hides.
 */
using DG.Tweening;
using UnityEngine;

public class UIScaleAndDismiss : MonoBehaviour
{
    public float ScaleEndValue = 1.5f;
    public float Duration = 1f;
    public bool IsDismiss = true;

    Tween t;
    public void Begin()
    {
        t = this.transform.DOScale(ScaleEndValue, Duration).OnComplete(() =>
        {
            if (IsDismiss)
            {
                this.transform.localScale = new Vector3(1, 1, 1);
                this.gameObject.SetActive(false);
            }
        });
    }
    public void Stop()
    {
        t.Kill();
        this.transform.localScale = new Vector3(1, 1, 1);
        // Hides the object even when IsDismiss is false.
        this.gameObject.SetActive(false);
    }
}
