// Stands in for dfLabel of the Daikon Forge GUI (a third-party Unity asset): a text label.
using UnityEngine;

public class dfLabel : dfControl
{
    public string Text { get; set; } = "";
    public Color32 Color { get; set; } = new Color32(255, 255, 255, 255);
}
