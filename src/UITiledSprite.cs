/*
 * Makes a sliced sprite always report the tiled fill type, so it draws tiled.
 */
using UnityEngine;

/// <summary>
/// Tiled sprite inherits from the sliced sprite and always reports the tiled fill type.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
    public override Type type { get { return Type.Tiled; } }
}
