/*
 * Draws one tip step over the training grid. Initial reads a TrainningStep and turns its grid
 * coordinates into the cells of the node named "grid_99_tranining". It also picks a shared panel
 * under "Tips" or the panel at its own index. ShowTips then waits DelaySeconds and writes the note
 * texts. Next it puts a copy of the panel material in place and sets the highlight circles and the
 * line range on it as fractions of the root size. Last, it may append the answer and hide the
 * panel after CloseWaitForSeconds. CloseTips hides the panel and removes this component.
 */
using RalneDex.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShowTipsWorker : MonoBehaviour
{
    /// <summary>
    /// tips panel
    /// </summary>
    public Image TipsPanel;
    /// <summary>
    /// 延时出发 默认不延时。
    /// </summary>
    public float DelaySeconds;

    //tips options
    /// <summary>
    /// 关闭tips
    /// </summary>
    public bool NeedClose;
    /// <summary>
    /// 关闭之前等待秒数
    /// </summary>
    public float CloseWaitForSeconds;

    public RectTransform root;

    public RectTransform TargetItem;
    public RectTransform[] OtherTargetItem;

    public string[] TartgetItemTxtSetter;
    public RectTransform[] TxtSetterItems;

    public RectTransform[] HorRangeTransforms;
    public RectTransform[] VerRangeTransforms;

    public Color Color;
    public Material SpriteDefault;

    public bool ShowTargetItemAnswer;

    /// <summary>
    /// 开始显示tips
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShowTips(TrainingData td)
    {
        yield return new WaitForSeconds(this.DelaySeconds);
        //画 说明文字。
        if (TartgetItemTxtSetter != null)
        {
            // TxtSetterItems and TartgetItemTxtSetter are both built from the same DrawNotes array
            // in Initial, so their lengths match.
            for (int i = 0; i < TxtSetterItems.Length; i++)
            {
                TxtSetterItems[i].GetComponentInChildren<TMPro.TextMeshProUGUI>().text
                    = TartgetItemTxtSetter[i];
            }
        }

        // With no target cell, only the notes are drawn and the panel stays hidden.
        if (TargetItem == null) yield break;

        //开启 提示面板
        TipsPanel.gameObject.SetActive(true);

        var rootWidth = root.rect.width;
        var rootHeight = root.rect.height;

        //拿 shader 处理 提示面板。
        var img = this.TipsPanel;
        // The material is copied, so each step sets its own shader values without changing the
        // material that other panels share.
        var m = new Material(img.material);
        var oripos = getScreenPosition(TargetItem);
        // Positions become fractions of the root. For example, a cell at x = 540 in a root 1080
        // wide gives 0.5.
        var pos = new Vector4(oripos.x / rootWidth, oripos.y / rootHeight);
        var size = this.TargetItem.GetComponent<Image>().sprite.rect.size;
        m.SetVector("_CenterPos", pos);
        // The radius is half the sprite height as a fraction of the root height, and the ring
        // width is 30% of that. A 120 px sprite in a root 1920 high gives a radius of 0.03125 and
        // a width of 0.009375.
        m.SetFloat("_Radius", (size.y / root.rect.height) / 2f);
        m.SetFloat("_Width", (size.y / root.rect.height) / 2f * 0.3f);
        m.SetColor("_Color", Color);
        //处理横竖线条
        bool hor, ver;
        hor = ver = false;
        if (HorRangeTransforms != null && HorRangeTransforms.Length > 0)
        {
            RectTransform s, e;
            // A pair gives both ends of the line. A single entry is measured from the target cell
            // instead.
            if (HorRangeTransforms.Length == 2)
            {
                s = HorRangeTransforms[0];
                e = HorRangeTransforms[1];
            }
            else
            {
                s = TargetItem;
                e = HorRangeTransforms[0];
            }
            Vector2 posS = getScreenPosition(s);
            Vector2 posE = getScreenPosition(e);
            float sth = posS.x / rootWidth;
            float eth = posE.x / rootWidth;
            // Min and Max make the range independent of the order of the two ends.
            m.SetVector("_HorRange", new Vector4(Mathf.Min(sth, eth), Mathf.Max(sth, eth), 0, 0));
            hor = true;
        }
        if (VerRangeTransforms != null && VerRangeTransforms.Length > 0)
        {
            RectTransform s, e;
            if (VerRangeTransforms.Length == 2)
            {
                s = VerRangeTransforms[0];
                e = VerRangeTransforms[1];
            }
            else
            {
                s = TargetItem;
                e = VerRangeTransforms[0];
            }
            Vector2 posS = getScreenPosition(s);
            Vector2 posE = getScreenPosition(e);
            float sth = posS.y / rootHeight;
            float eth = posE.y / rootHeight;
            m.SetVector("_VerRange", new Vector4(Mathf.Min(sth, eth), Mathf.Max(sth, eth), 0, 0));
            ver = true;
        }
        // The flag sent to the shader is 2 for both lines, 0 for horizontal only, 1 for vertical
        // only and 3 for none.
        if (hor && ver)
        {
            m.SetInt("_LineFlag", 2);
        }
        else if (hor && !ver)
        {
            m.SetInt("_LineFlag", 0);
        }
        else if (!hor && ver)
        {
            m.SetInt("_LineFlag", 1);
        }
        else
        {
            m.SetInt("_LineFlag", 3);
        }

        List<Vector4> posList = new List<Vector4>(9);
        if (this.OtherTargetItem != null && this.OtherTargetItem.Length > 0)
        {
            foreach (var item in this.OtherTargetItem)
            {
                var t = getScreenPosition(item);
                var v = new Vector4(t.x / rootWidth, t.y / rootHeight);
                posList.Add(v);
            }
            // The array is only sent when there are extra circles. The count below is always sent,
            // and it is 0 when there are none.
            m.SetVectorArray("_OtherCenterPos", posList);
        }
        m.SetInt("_OtherCircleCount", posList.Count);

        img.material = m;

        //针对具体问题处理目标内容。
        this.TargetItemProcessing(td.Answer);

        // 设置close 时间
        if (this.NeedClose)
        {
            //关闭提示面板
            yield return new WaitForSeconds(this.CloseWaitForSeconds);//关闭前等待秒数。
            this.TipsPanel.gameObject.SetActive(false);
        }
    }

    private Vector2 getScreenPosition(RectTransform t)
    {
        Vector2 localcoord;//参照物为root
        // A null camera makes the world position count as a screen point, as on an overlay canvas.
        // The result is local to root, relative to its pivot.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.root, t.position, null, out localcoord);
        // Adding half the size moves the origin to the corner. With a centred pivot, a point at
        // local (0, 0) in a 1080×1920 root becomes (540, 960).
        return localcoord + new Vector2(this.root.rect.width / 2, this.root.rect.height / 2);
    }

    public virtual void TargetItemProcessing(int answer)
    {
        if (ShowTargetItemAnswer)
        {
            Debug.Log("target answer:" + answer);
            var txt = this.TargetItem.GetComponentInChildren<TMPro.TextMeshProUGUI>();
            // Appends the answer in a size tag and does not replace the text, so the cell's
            // existing text stays in front of the number.
            txt.text += string.Format("<size=45>{0}</size>", answer);
            txt.color = Color;
        }
    }

    public void CloseTips()
    {
        this.TipsPanel.gameObject.SetActive(false);
        // Removes only this component. The panel GameObject stays and is only hidden.
        DestroyObject(this);
    }

    public void Initial(int index, TrainningStep tsModel)
    {
        // Every step panel is a child of the "Tips" node. A step that needs its own panel uses the
        // child at its step index. All other steps share child 0.
        Transform tipsRoot = GameObject.Find("Tips").transform;//备注 tips 节点修改。 所有step的节点。

        //set TipsPanel
        if (tsModel.NeedNewRenderPanel)
        {
            var rt = tipsRoot.GetChild(index);
            this.TipsPanel = rt.GetComponent<Image>();
        }
        else
        {
            this.TipsPanel = tipsRoot.GetChild(0).GetComponent<Image>();
        }

        this.root = GameObject.Find("grid_99_tranining").transform as RectTransform;

        this.CloseWaitForSeconds = tsModel.AutoCloseTime;

        //reflect to ShowTipsWorker
        if (tsModel.DrawCircle != null && tsModel.DrawCircle.Length > 0)
        {
            var pair = tsModel.DrawCircle[0];
            // The first DrawCircle entry becomes the main highlighted cell, and any further
            // entries become extra circles.
            this.TargetItem = getItem(pair);

            if (tsModel.DrawCircle.Length - 1 > 0)
            {
                this.OtherTargetItem = new RectTransform[tsModel.DrawCircle.Length - 1];
                for (int i = 1; i < tsModel.DrawCircle.Length; i++)
                {
                    var pair1 = tsModel.DrawCircle[i];
                    this.OtherTargetItem[i - 1] = getItem(pair1);
                }
            }
        }

        if (tsModel.DrawNotes != null && tsModel.DrawNotes.Length > 0)
        {
            this.TartgetItemTxtSetter = tsModel.DrawNotes.Select(note => note.Note).ToArray();
            this.TxtSetterItems = tsModel.DrawNotes.Select(note => this.getItem(note.Target)).ToArray();
        }

        if (tsModel.DrawLine != null)
        {
            // DrawLine always fills a two-element array, so ShowTips takes the branch that uses
            // both ends.
            if (tsModel.DrawLine.IsVer_DefaultIsHor)
            {
                this.VerRangeTransforms = new RectTransform[2];
                this.VerRangeTransforms[0] = getItem(tsModel.DrawLine.Start);
                this.VerRangeTransforms[1] = getItem(tsModel.DrawLine.End);
            }
            else
            {
                this.HorRangeTransforms = new RectTransform[2];
                this.HorRangeTransforms[0] = getItem(tsModel.DrawLine.Start);
                this.HorRangeTransforms[1] = getItem(tsModel.DrawLine.End);
            }
        }

        // Red is the default highlight. Answer steps switch to black, which is also used for the
        // appended answer text.
        this.Color = Color.red;
        if (tsModel.ShowAnswer)
        {
            this.ShowTargetItemAnswer = true;
            this.Color = Color.black;
        }

    }

    RectTransform getItem(Vector2 pair)
    {
        // Truncates both floats to child indices: x picks a child of root and y a child inside it.
        return this.root.GetChild((int)pair.x).GetChild((int)pair.y) as RectTransform;
    }

}
