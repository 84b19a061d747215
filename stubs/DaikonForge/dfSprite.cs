// Stands in for dfSprite of the Daikon Forge GUI (a third-party Unity asset): a sprite with a
// position relative to its parent control and a size in pixels.
using UnityEngine;

public class dfSprite : dfControl
{
    public Vector3 RelativePosition { get; set; }
    public float Width { get; set; }
    public float Height { get; set; }
    public string SpriteName { get; set; }
}
