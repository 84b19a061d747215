// Stands in for dfSprite of the Daikon Forge GUI (a third-party Unity asset): a sprite with a
// position relative to its parent control and a size in pixels.
using UnityEngine;

public class dfSprite : dfControl
{
    private Vector3 relativePosition;
    private float width;
    private float height;
    private string spriteName;

    public Vector3 RelativePosition
    {
        get { return relativePosition; }
        set { relativePosition = value; }
    }

    public float Width
    {
        get { return width; }
        set { width = value; }
    }

    public float Height
    {
        get { return height; }
        set { height = value; }
    }

    public string SpriteName
    {
        get { return spriteName; }
        set { spriteName = value; }
    }
}
