/*
 * Lists three named camera render refresh modes, using implicit values.
 */
using UnityEngine;

public enum CameraRenderReflashMode
{
    Low,
    UnLimited,
    RendingOneTime
}
