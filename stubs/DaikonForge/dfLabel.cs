// Stands in for dfLabel of the Daikon Forge GUI (a third-party Unity asset): a text label.
using UnityEngine;

public class dfLabel : dfControl
{
    private string text = "";
    private Color32 color = new Color32(255, 255, 255, 255);

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public Color32 Color
    {
        get { return color; }
        set { color = value; }
    }
}
