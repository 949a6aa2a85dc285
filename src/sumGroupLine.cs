/*
 * Draws an outline around a group of board cells with a LineRenderer and places a sum label at the
 * outline's start. Start rebuilds the cell grid in 0–1 UV space from the border and separator
 * thicknesses of the parent material. genPositions buckets every cell corner into a coarse grid
 * and lets LetsGo walk the group's edge. It then pulls each corner slightly inside its own cell
 * and keeps only the turning points. boxWidth and cellWidth must be set before genPositions runs,
 * because every position helper reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class sumGroupLine : MonoBehaviour
{
    /// <summary>
    /// Cells of the group, with x used as the row and y as the column; when the list is empty,
    /// Start does nothing.
    /// </summary>
    public List<Vector2> group = new List<Vector2>();
    public TMPro.TextMeshPro sumTxt;

    /// <summary>
    /// Read from the parent material in Start; together with boxWidth and cellWidth these fix where
    /// every cell lies.
    /// </summary>
    float _boundThickness;
    float _bigSharpThickness;
    float _smallSharpThickness;
    float boxWidth;
    float cellWidth;
    private void Start()
    {
        if (group.Count == 0) {
            return;
        }

        var mat = GetComponentInParent<MeshRenderer>().sharedMaterial;
        _boundThickness = mat.GetFloat("_boundThickness");
        _bigSharpThickness = mat.GetFloat("_bigSharpThickness");
        _smallSharpThickness = mat.GetFloat("_smallSharpThickness");
        //（1-2*边宽-2*大宽）/3
        boxWidth = (1 - _boundThickness * 2 - _bigSharpThickness * 2) / 3f;
        // Each box holds three cells and two thin separators, so a boxWidth of 0.3 with thin
        // separators of 0.01 gives a cellWidth of (0.3 - 0.02) / 3 ≈ 0.0933.
        cellWidth = (boxWidth - _smallSharpThickness * 2) / 3f;

        var lineRender = GetComponent<LineRenderer>();
        List<Vector2> points = genPositions();
        // The label sits 0.015 right of the first point, and the line's first point then moves
        // 0.035 right of it; the last point is raised 0.025.
        sumTxt.transform.localPosition = points[0] + new Vector2(0.015f, 0);
        points[0] += new Vector2(0.035f, 0);
        points[points.Count - 1] += new Vector2(0f, 0.025f);
        lineRender.positionCount = points.Count;
      
        // The Vector3(x, y) constructor sets z to 0.
        lineRender.SetPositions(points.Select((v) => new Vector3(v.x, v.y)).ToArray());
    }
    void Update()
    { }
    /// <summary>
    /// Start of cell c along one axis: the outer border, one thick separator per earlier box, one
    /// thin separator per earlier cell inside each box, plus the earlier cells. For c = 4, iBox is
    /// 1 and iInBox is 1, giving border + big + 3 thin + 4 cell widths.
    /// </summary>
    float mapCellStartPos(float c, float cellWidth)
    {
        var iBox = Mathf.Floor(c / 3);
        var iInBox = c % 3;
        return _boundThickness + iBox * _bigSharpThickness + (iBox * 2 + iInBox) * _smallSharpThickness + c * cellWidth;
    }
    /// <summary>
    /// Returns the cell's corners in the order (x0,y0), (x1,y0), (x1,y1), (x0,y1), with the column
    /// mapped to x and the row to y; shinkCellUVPos matches against this same order.
    /// </summary>
    Vector2[] getCellUVPos(float r, float c)
    {
        var x0 = mapCellStartPos(c, cellWidth);
        var y0 = mapCellStartPos(r, cellWidth);
        var x1 = x0 + cellWidth;
        var y1 = y0 + cellWidth;
        return new Vector2[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
    }
    List<Vector2> genPositions()
    {
        // Used only to turn a column bucket key into a column Index.
        float bucketWidth = cellWidth * 10;

        List<Vector2> uvs = new List<Vector2>();
        // Maps each distinct corner to the first group cell that produced it, so a corner shared
        // by neighbours is later inset toward that cell. uvs keeps the duplicates, so each
        // bucket's corner count shows how many cells meet there.
        Dictionary<Vector2, Vector2> dic = new Dictionary<Vector2, Vector2>();
        //gen uvs
        foreach (var vect in group) {
            var cellUVs = getCellUVPos(vect.x, vect.y);
            foreach (var uv in cellUVs) {
                if (dic.ContainsKey(uv)) {
                    continue;
                }
                dic.Add(uv, vect);
            }
            uvs.AddRange(cellUVs);
        }
        // Corners are bucketed by (int)(y * 10), so y = 0.237 and y = 0.241 both get key 2. Rows
        // run from the highest key down, which makes row 0 of the grid the largest y.
        var orderedRows = uvs.GroupBy((v) => (int)(v.y * 10)).OrderByDescending((g) => g.Key);
        List<List<SumGroupPoint>> rows = new List<List<SumGroupPoint>>();
        int maxCalumnIndex = 0;
        foreach (var row in orderedRows) {
            // Inside a row, corners are bucketed the same way on x and ordered by ascending x.
            var orderedCalumns = row.GroupBy((v) => (int)(v.x * 10)).OrderBy((xg) => xg.Key);
            List<SumGroupPoint> sumGroupPoints = new List<SumGroupPoint>();
            foreach (var calumn in orderedCalumns) {
                SumGroupPoint item = new SumGroupPoint();
                item.Content = calumn.ToList();
                // The column Index is the x key divided by bucketWidth truncated to an int; the
                // largest Index sizes the grid.
                item.Index = calumn.Key / (int)bucketWidth;
                sumGroupPoints.Add(item);
                maxCalumnIndex = Math.Max(item.Index, maxCalumnIndex);
            }
            rows.Add(sumGroupPoints);
        }
        // Slots that receive no corner stay null, and canForward treats them as outside the group.
        SumGroupPoint[,] data = new SumGroupPoint[rows.Count, maxCalumnIndex + 1];
        for (int r = 0; r < rows.Count; r++) {
            for (int c = 0; c < rows[r].Count; c++) {
                data[r, rows[r][c].Index] = rows[r][c];
            }
        }
        // The constructor performs the whole walk. Points is the visiting order, and the slot
        // where the walk stops is listed a second time.
        var letsgo = new LetsGo(data);

        foreach (var p in letsgo.Points) {
            // Rebuilt on each visit, so a point object that is listed twice is simply recomputed.
            p.ShinkContent = new List<Vector2>();
            foreach (var content in p.Content) {
                var cell = dic[content];
                var tar = shinkCellUVPos(cell.x, cell.y, content);
                p.ShinkContent.Add(tar);
            }
        }
        // Buckets with exactly two corners, such as where two side-by-side cells meet along the
        // outline, are dropped. A bucket with one corner is an outer turn of a single cell, and
        // one with three is an inner angle.
        return letsgo.Points.Where((p) => p.Content.Count != 2).Select((p) =>
        {
            // At a slot where the walk turned right, this picks the inset corner that shares x
            // with exactly one other corner and y with exactly one other (the counts include
            // itself). In an L of three cells, that is the corner of the cell touching both
            // others.
            if (p.IsNeiJiao) {
                for (int i = 0; i < p.ShinkContent.Count; i++) {
                    var currPoint = p.ShinkContent[i];
                    var samvx = 0;
                    var samvy = 0;
                    for (int j = 0; j < p.ShinkContent.Count; j++) {
                        var other = p.ShinkContent[j];
                        if (currPoint.x == other.x) {
                            samvx++;
                        }
                        if (currPoint.y == other.y) {
                            samvy++;
                        }
                    }
                    if (samvx == 2 && samvy == 2) {
                        return currPoint;
                    }
                }
            }
            // Used when the slot has no right turn or no corner qualifies.
            return p.ShinkContent[0];

        }).ToList();
    }
    /// <summary>
    /// Finds which corner of cell (r, c) equals target and returns that corner moved inward on both
    /// axes by 7% of a cell width, for example 0.007 when cellWidth is 0.1. If no corner matches,
    /// the inset of corner 0 is returned.
    /// </summary>
    Vector2 shinkCellUVPos(float r, float c, Vector2 target)
    {
        var x0 = mapCellStartPos(c, cellWidth);
        var y0 = mapCellStartPos(r, cellWidth);
        var x1 = x0 + cellWidth;
        var y1 = y0 + cellWidth;
        var rets = new Vector2[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
        var unTouchBondSize = cellWidth * 0.07f;
        var shinkTo = new Vector2[] { new Vector2(x0, y0) + new Vector2(unTouchBondSize, unTouchBondSize), new Vector2(x1, y0) + new Vector2(-unTouchBondSize, unTouchBondSize), new Vector2(x1, y1) + new Vector2(-unTouchBondSize, -unTouchBondSize), new Vector2(x0, y1) + new Vector2(unTouchBondSize, -unTouchBondSize) };
        var shinkTargetIndex = 0;
        for (int i = 0; i < rets.Length; i++) {
            var element = rets[i];
            if (element == target) {
                shinkTargetIndex = i;
            }
        }
        return shinkTo[shinkTargetIndex];
    }
    /// <summary>
    /// One bucket of the corner grid. Content holds the raw corners with duplicates kept,
    /// ShinkContent holds their inset positions, Index is the column, and IsNeiJiao is set when the
    /// walk turns right there.
    /// </summary>
    public class SumGroupPoint
    {
        public List<Vector2> Content;
        public List<Vector2> ShinkContent;
        public int Index;
        public bool IsNeiJiao = false;
    }
    public class LetsGo
    {
        public List<SumGroupPoint> Points = new List<SumGroupPoint>();
        /// <summary>
        /// Starts at the first non-null column of the last grid row, which is the smallest y
        /// bucket, and heads toward higher column indices.
        /// </summary>
        public LetsGo(SumGroupPoint[,] M)
        {
            SumGroupPoint[,] data = M;
            // A slot marked 1 ends the walk the next time it is reached.
            int[,] accessHis = new int[M.GetLength(0), M.GetLength(1)];

            Vector2 firstForward = new Vector2(0, 1);
            int startBoxIndex = M.GetLength(0) - 1;
            Vector2 firstPos = new Vector2(startBoxIndex, 0);
            for (int c = 0; c < M.GetLength(1); c++) {
                if (M[startBoxIndex, c] != null) {
                    firstPos = new Vector2(startBoxIndex, c);
                    break;
                }
            }

            Go_RightFirst(data, firstForward, firstPos, accessHis);
        }
        /// <summary>
        /// Directions are (row, column) steps; turning right cycles (0,1) → (1,0) → (0,-1) →
        /// (-1,0), and any other vector throws.
        /// </summary>
        Vector2 TurnRight(Vector2 crtForward)
        {
            if (crtForward == new Vector2(0, 1)) {
                return new Vector2(1, 0);
            } else if (crtForward == new Vector2(1, 0)) {
                return new Vector2(0, -1);
            } else if (crtForward == new Vector2(0, -1)) {
                return new Vector2(-1, 0);
            } else if (crtForward == new Vector2(-1, 0)) {
                return new Vector2(0, 1);
            } else {
                throw new Exception("不存在的方向");
            }
        }
        /// <summary>
        /// Runs the cycle in reverse, so (0,1) turns into (-1,0).
        /// </summary>
        Vector2 TurnLeft(Vector2 crtForward)
        {
            if (crtForward == new Vector2(0, 1)) {
                return new Vector2(-1, 0);
            } else if (crtForward == new Vector2(1, 0)) {
                return new Vector2(0, 1);
            } else if (crtForward == new Vector2(0, -1)) {
                return new Vector2(1, 0);
            } else if (crtForward == new Vector2(-1, 0)) {
                return new Vector2(0, -1);
            } else {
                throw new Exception("不存在的方向");
            }
        }
        /// <summary>
        /// Returns true only if the next slot lies inside the r × c grid and holds a point.
        /// </summary>
        bool canForward(SumGroupPoint[,] data, int r, int c, Vector2 forward, Vector2 crtPos)
        {
            var nextBoxPos = crtPos + forward;
            var inBoundary = nextBoxPos.x < r && nextBoxPos.y < c && nextBoxPos.x >= 0 && nextBoxPos.y >= 0;
            return inBoundary && data[(int)nextBoxPos.x, (int)nextBoxPos.y] != null;
        }
        void Go_LeftFirst(SumGroupPoint[,] data, Vector2 forward, Vector2 crtPos, int[,] accessHis)
        {
            var rCount = data.GetLength(0);
            var cCount = data.GetLength(1);
            Points.Add(data[(int)crtPos.x, (int)crtPos.y]);
            if (accessHis[(int)crtPos.x, (int)crtPos.y] == 1) {
                return;
            }
            accessHis[(int)crtPos.x, (int)crtPos.y] = 1;

            var lForward = TurnLeft(forward);
            if (canForward(data, rCount, cCount, lForward, crtPos)) {
                Go_RightFirst(data, lForward, crtPos + lForward, accessHis);
            } else if (canForward(data, rCount, cCount, forward, crtPos)) {
                Go_RightFirst(data, forward, crtPos + forward, accessHis);
            } else {
                var rForward = TurnRight(forward);
                if (canForward(data, rCount, cCount, rForward, crtPos)) {
                    Go_RightFirst(data, rForward, crtPos + rForward, accessHis);
                }
            }
        }
        /// <summary>
        /// Records the slot before checking whether it was visited, which is why the last slot
        /// repeats. It then tries right, then straight, then left, and stops if all three are
        /// blocked, since it never reverses. Trying right first makes it a right-hand wall follow
        /// around the group.
        /// </summary>
        void Go_RightFirst(SumGroupPoint[,] data, Vector2 forward, Vector2 crtPos, int[,] accessHis)
        {
            var rCount = data.GetLength(0);
            var cCount = data.GetLength(1);
            var currBox = data[(int)crtPos.x, (int)crtPos.y];
            Points.Add(currBox);
            if (accessHis[(int)crtPos.x, (int)crtPos.y] == 1) {
                return;
            }
            accessHis[(int)crtPos.x, (int)crtPos.y] = 1;

            var rForward = TurnRight(forward);
            if (canForward(data, rCount, cCount, rForward, crtPos)) {
                // Marks the slot so that genPositions picks the inner-angle corner there.
                currBox.IsNeiJiao = true;
                Go_RightFirst(data, rForward, crtPos + rForward, accessHis);
            } else if (canForward(data, rCount, cCount, forward, crtPos)) {
                Go_RightFirst(data, forward, crtPos + forward, accessHis);
            } else {
                var lForward = TurnLeft(forward);
                if (canForward(data, rCount, cCount, lForward, crtPos)) {
                    Go_RightFirst(data, lForward, crtPos + lForward, accessHis);
                }
            }
        }
    }
}
