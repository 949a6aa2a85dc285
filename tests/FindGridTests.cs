/*
 * Draws a synthetic sudoku grid with OpenCvSharp, runs the host's findgrid command on it and
 * checks the output image. The grid and every cell must get a green box, and a blank image must
 * come back with no marks. X64FactAttribute marks these tests as skipped on other architectures.
 */
using System.IO;
using System.Runtime.InteropServices;
using OpenCvSharp;
using Xunit;

/// <summary>OpenCvSharp's native runtime is served for x64 Linux only.</summary>
public class X64FactAttribute : FactAttribute
{
    public X64FactAttribute()
    {
        if (RuntimeInformation.ProcessArchitecture != Architecture.X64) Skip = "OpenCvSharp's native runtime is served for x64 Linux only";
    }
}

public class FindGridTests : GameTest
{
    /// <summary>
    /// The grid runs from 75 to 525 pixels on both axes: 75 + 9 * 50.
    /// </summary>
    const int Left = 75, CellSize = 50;

    [X64Fact]
    public void MarksTheGridAndEachCell()
    {
        using var image = new Mat(600, 600, MatType.CV_8UC3, Scalar.White);
        for (int i = 0; i <= 9; i++)
        {
            var at = Left + i * CellSize;
            // Every third line is 4 px thick, like box borders; the others are 2 px.
            var thickness = i % 3 == 0 ? 4 : 2;
            image.Line(new Point(at, Left), new Point(at, Left + 9 * CellSize), Scalar.Black, thickness);
            image.Line(new Point(Left, at), new Point(Left + 9 * CellSize, at), Scalar.Black, thickness);
        }
        // Digits go in cells 0 0 and 4 4; the rest stay empty.
        image.PutText("5", new Point(Left + 17, Left + 38), HersheyFonts.HersheySimplex, 0.9, Scalar.Black, 2);
        image.PutText("7", new Point(Left + 4 * CellSize + 17, Left + 4 * CellSize + 38), HersheyFonts.HersheySimplex, 0.9, Scalar.Black, 2);
        string input = Path.Combine(DataFolder, "grid.png"), output = Path.Combine(DataFolder, "marked.png");
        Directory.CreateDirectory(DataFolder);
        image.SaveImage(input);

        Assert.DoesNotContain("error", Host.Run($"findgrid {input} {output}"));
        using var marked = Cv2.ImRead(output);
        var green = new Vec3b(0, 255, 0);
        bool gridLeft = false;
        // The 12 pixels left of the grid edge, on row 275, must hold green.
        for (int x = Left - 12; x < Left; x++) gridLeft |= marked.At<Vec3b>(Left + 200, x) == green;
        Assert.True(gridLeft, "the grid has no box");
        for (int r = 0; r < 9; r++)
        {
            for (int c = 0; c < 9; c++)
            {
                int x = Left + c * CellSize + CellSize / 2, top = Left + r * CellSize;
                bool boxTop = false;
                // Looks 2 to 9 px below each cell's top line at its centre. For cell 0 0 that is x
                // 100, y 77 to 84.
                for (int y = top + 2; y < top + 10; y++) boxTop |= marked.At<Vec3b>(y, x) == green;
                Assert.True(boxTop, $"cell {r} {c} has no box");
                // A point 12 px inside the cell's left edge at mid-height must not be green.
                Assert.NotEqual(green, marked.At<Vec3b>(top + CellSize / 2, Left + c * CellSize + 12));
            }
        }

        using var blank = new Mat(300, 300, MatType.CV_8UC3, Scalar.White);
        blank.SaveImage(input);
        Assert.DoesNotContain("error", Host.Run($"findgrid {input} {output}"));
        using var unmarked = Cv2.ImRead(output);
        // BinaryInv at 254 turns every pixel below 255 white, so a zero count means the output is
        // pure white.
        Assert.Equal(0, Cv2.CountNonZero(unmarked.CvtColor(ColorConversionCodes.BGR2GRAY).Threshold(254, 255, ThresholdTypes.BinaryInv)));
    }
}
