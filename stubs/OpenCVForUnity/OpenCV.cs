// Stand-in for OpenCV for Unity (not its code): the members the game's scripts and the host call, each
// handing its work on to OpenCvSharp4.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Cv = OpenCvSharp;

namespace OpenCVForUnity
{
    public class Mat
    {
        internal Cv.Mat native;
        public Mat() => native = new Cv.Mat();
        internal Mat(Cv.Mat native) => this.native = native;
        public Mat clone() => new Mat(native.Clone());
        public int rows() => native.Rows;
        public int cols() => native.Cols;

        /// <summary>The element's channels at (row, col).</summary>
        public double[] get(int row, int col)
        {
            var channels = native.Channels();
            using var asDouble = new Cv.Mat();
            native.ConvertTo(asDouble, Cv.MatType.CV_64FC(channels));
            var values = new double[channels];
            Marshal.Copy(asDouble.Ptr(row) + col * channels * sizeof(double), values, 0, channels);
            return values;
        }
    }

    /// <summary>
    /// The points are kept in this array and the base Mat stays empty, so rows(), cols() and get()
    /// find no points here. In OpenCV for Unity, a MatOfPoint holds its points as the Mat's own
    /// data.
    /// </summary>
    public class MatOfPoint : Mat
    {
        internal readonly Cv.Point[] points;
        internal MatOfPoint(Cv.Point[] points) => this.points = points;
    }

    public class Point
    {
        public double x, y;
        public Point(double x, double y) { this.x = x; this.y = y; }
    }

    public class Size
    {
        public double width, height;
        public Size(double width, double height) { this.width = width; this.height = height; }
    }

    public class Scalar
    {
        internal readonly Cv.Scalar value;
        public Scalar(double v0, double v1, double v2, double v3) => value = new Cv.Scalar(v0, v1, v2, v3);
    }

    public class Rect
    {
        public int x, y, width, height;
        public Point tl() => new Point(x, y);
        public Point br() => new Point(x + width, y + height);
    }

    public static class Core
    {
        public static void bitwise_not(Mat src, Mat dst) => Cv.Cv2.BitwiseNot(src.native, dst.native);
    }

    public static class Imgproc
    {
        public const int RETR_TREE = (int)Cv.RetrievalModes.Tree;
        public const int CHAIN_APPROX_SIMPLE = (int)Cv.ContourApproximationModes.ApproxSimple;
        public const int COLOR_RGBA2GRAY = (int)Cv.ColorConversionCodes.RGBA2GRAY;
        public const int COLOR_BGR2RGBA = (int)Cv.ColorConversionCodes.BGR2RGBA;
        public const int COLOR_RGBA2BGR = (int)Cv.ColorConversionCodes.RGBA2BGR;
        public const int ADAPTIVE_THRESH_MEAN_C = (int)Cv.AdaptiveThresholdTypes.MeanC;
        public const int THRESH_BINARY_INV = (int)Cv.ThresholdTypes.BinaryInv;
        public const int MORPH_RECT = (int)Cv.MorphShapes.Rect;

        /// <summary>The hierarchy comes back as a 1 x N Mat of four channels: next, previous, first child, parent.</summary>
        public static void findContours(Mat image, List<MatOfPoint> contours, Mat hierarchy, int mode, int method)
        {
            Cv.Cv2.FindContours(image.native, out var found, out var tree, (Cv.RetrievalModes)mode, (Cv.ContourApproximationModes)method);
            contours.AddRange(found.Select(points => new MatOfPoint(points)));
            hierarchy.native = new Cv.Mat(1, tree.Length, Cv.MatType.CV_32SC4);
            for (var i = 0; i < tree.Length; i++)
                hierarchy.native.Set(0, i, new Cv.Vec4i(tree[i].Next, tree[i].Previous, tree[i].Child, tree[i].Parent));
        }

        /// <summary>
        /// Only a MatOfPoint is accepted here, and any other Mat throws InvalidCastException.
        /// OpenCV takes any Mat that holds a contour.
        /// </summary>
        public static double contourArea(Mat contour) => Cv.Cv2.ContourArea(((MatOfPoint)contour).points);

        public static Rect boundingRect(MatOfPoint points)
        {
            var r = Cv.Cv2.BoundingRect(points.points);
            return new Rect { x = r.X, y = r.Y, width = r.Width, height = r.Height };
        }

        public static void cvtColor(Mat src, Mat dst, int code) => Cv.Cv2.CvtColor(src.native, dst.native, (Cv.ColorConversionCodes)code);

        public static void adaptiveThreshold(Mat src, Mat dst, double maxValue, int adaptiveMethod, int thresholdType, int blockSize, double C) =>
            Cv.Cv2.AdaptiveThreshold(src.native, dst.native, maxValue, (Cv.AdaptiveThresholdTypes)adaptiveMethod, (Cv.ThresholdTypes)thresholdType, blockSize, C);

        public static Mat getStructuringElement(int shape, Size ksize) =>
            new Mat(Cv.Cv2.GetStructuringElement((Cv.MorphShapes)shape, new Cv.Size(ksize.width, ksize.height)));

        public static void dilate(Mat src, Mat dst, Mat kernel) => Cv.Cv2.Dilate(src.native, dst.native, kernel.native);

        public static void rectangle(Mat img, Point pt1, Point pt2, Scalar color, int thickness) =>
            Cv.Cv2.Rectangle(img.native, new Cv.Point(pt1.x, pt1.y), new Cv.Point(pt2.x, pt2.y), color.value, thickness);
    }

    public static class Imgcodecs
    {
        public static Mat imread(string filename) => new Mat(Cv.Cv2.ImRead(filename));
        public static bool imwrite(string filename, Mat img) => Cv.Cv2.ImWrite(filename, img.native);
    }
}
