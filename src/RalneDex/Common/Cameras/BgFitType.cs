/*
 * Two ways a background can be fitted: to width or to height.
 */
namespace RalneDex.Common.Cameras
{
    public enum BgFitType
    {
        FitWidth,
        FitHeight
    }
}
