/*
 * Keeps a rendering mode that arrives as an int, cast to CameraRenderReflashMode.
 */
using RalneDex.Common;

public class RenderChangingDetecter : Singleton<RenderChangingDetecter>
{
    public CameraRenderReflashMode Mode;

    public void RenderingChange(int mode)
    {
        Mode = (CameraRenderReflashMode)mode;
    }
}
