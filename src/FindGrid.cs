/*
 * Finds a sudoku grid in an RGBA frame with OpenCV. The preprocessed image is traced into
 * contours, and the second-largest contour by area is taken as the grid. Contours shaped like
 * single cells inside that rectangle are kept, and their hierarchy rows are used to drop any cell
 * nested in another cell. The kept contours are passed to rgbaMat.BoundingRect.
 */
using OpenCVForUnity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static OpenCVForUnity.Imgproc;

public class FindGrid : MonoBehaviour
{
    public FindGrid()
    {
    }

    //https://stackoverflow.com/questions/41412787/how-to-find-a-sudoku-puzzle-grid-with-opencv

    public void FindSudokuGrid(Mat rgbaMat)
    {

        print("findSudokuGrid");
        //预处理,返回膨胀后的腐蚀灰度图片
        var dilated = rgbaMat.Preprocess();

        //查找轮廓
        List<MatOfPoint> contours = new List<MatOfPoint>();
        Mat hierarchy = new Mat();
        // RETR_TREE fills hierarchy with one row per contour, where element 3 is the parent
        // contour's index; the nesting filter below reads that element.
        findContours(dilated.clone(), contours, hierarchy, RETR_TREE, CHAIN_APPROX_SIMPLE);

        IEnumerable<Tuple<MatOfPoint, double[]>> ziped = contours.Zip(hierarchy, (c, h) => new Tuple<MatOfPoint, double[]>(c, h));

        // Skip(1).Take(1) yields the second-largest contour, or nothing if there are fewer than
        // two contours.
        IEnumerable<Tuple<MatOfPoint, double[]>> gridArray = ziped.OrderByDescending(ch => contourArea(ch.Item1)).Skip(1).Take(1);

        //找出最大面积轮廓对应的轮廓
        rgbaMat.BoundingRect(gridArray.Select(ch => ch.Item1).ToList());
        if (gridArray.Count() == 0)
        {
            return ;
        }
        //框与轮廓分离
        var GridRect = gridArray.Select(ch =>boundingRect(ch.Item1)).First();

        var cellWidth = GridRect.width / (double)9;
        //格子轮廓的筛选条件和小数点置顶轮廓查找方式是不同的
        //需要得到9*9的格子会有多少个轮廓

        IEnumerable<Tuple<MatOfPoint, double[], int>> indexWithContour = ziped.Select((ch, i) => new Tuple<MatOfPoint, double[], int>(ch.Item1, ch.Item2, i));
        var cellCandidates = indexWithContour.Where(chi =>
       {
           var area = contourArea(chi.Item1);
           var br = boundingRect(chi.Item1);
           var widthToHeight = (double)br.width / br.height;//如果宽高比不在0.8 和 1.3 这之间，那么就不是格子
           var heightToWidth = (double)br.height / br.width;


           // With a 450-pixel-wide grid, cellWidth is 50, so a cell needs an area over 25, both
           // sides under 45, a side ratio between about 0.77 and 1.3, and a box strictly inside
           // the grid.
           return area > Math.Pow(cellWidth * 0.1, 2) && br.width < cellWidth * 0.9 && br.height < cellWidth * 0.9
           && widthToHeight < 1.3 && heightToWidth < 1.3
           && br.tl().y > GridRect.tl().y && br.tl().x > GridRect.tl().x && br.br().y < GridRect.br().y && br.br().x < GridRect.br().x; ;
       });

        var candidateIndexes = cellCandidates.Select(chi =>chi.Item3).ToList();

        // A candidate is kept only if its parent index is not itself a candidate, so a contour
        // inside an accepted cell is dropped.
        var noHierarchyContours = cellCandidates.Where(chi => !candidateIndexes.Contains((int)chi.Item2[3]));

        contours = noHierarchyContours.Select(chi=>chi.Item1).ToList();
        //格子图片并且显示

        rgbaMat.BoundingRect(contours);

    }
}
