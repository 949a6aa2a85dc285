using UnityEngine;

/// <summary>
/// A digit entered into a cell and the colour it is shown in.
/// </summary>
public class GridItemData
{
    public string Value;
    public Color Color;
}
