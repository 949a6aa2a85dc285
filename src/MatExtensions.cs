using System;
using System.Collections.Generic;
using System.Linq;
using OpenCVForUnity;

public static class MatExtensions
{
    /// <summary>
    /// 灰度、二值化后膨胀线条，再反色: white paper with the dark lines thickened.
    /// </summary>
    public static Mat Preprocess(this Mat rgbaMat)
    {
        var gray = new Mat();
        Imgproc.cvtColor(rgbaMat, gray, Imgproc.COLOR_RGBA2GRAY);
        var lines = new Mat();
        Imgproc.adaptiveThreshold(gray, lines, 255, Imgproc.ADAPTIVE_THRESH_MEAN_C, Imgproc.THRESH_BINARY_INV, 15, 5);
        var dilated = new Mat();
        Imgproc.dilate(lines, dilated, Imgproc.getStructuringElement(Imgproc.MORPH_RECT, new Size(5, 5)));
        Core.bitwise_not(dilated, dilated);
        return dilated;
    }

    /// <summary>
    /// Draws each contour's bounding box on the image.
    /// </summary>
    public static void BoundingRect(this Mat image, List<MatOfPoint> contours)
    {
        foreach (var contour in contours)
        {
            var rect = Imgproc.boundingRect(contour);
            Imgproc.rectangle(image, rect.tl(), rect.br(), new Scalar(0, 255, 0, 255), 2);
        }
    }

    /// <summary>
    /// Pairs each contour with its row of the hierarchy: next, previous, first child, parent.
    /// </summary>
    public static IEnumerable<TResult> Zip<TResult>(this IEnumerable<MatOfPoint> contours, Mat hierarchy, Func<MatOfPoint, double[], TResult> resultSelector)
    {
        return contours.Select((contour, i) => resultSelector(contour, hierarchy.get(0, i)));
    }
}
