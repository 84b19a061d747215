// Stands in for dfButton of the Daikon Forge GUI (a third-party Unity asset): a button with a
// caption, a state and a sprite per state.
using UnityEngine;

public class dfButton : dfControl
{
    public enum ButtonState
    {
        Default,
        Disabled
    }

    public string Text { get; set; } = "";
    public ButtonState State { get; set; }
    public string BackgroundSprite { get; set; }
    public string HoverSprite { get; set; }
    public string FocusSprite { get; set; }
    public string PressedSprite { get; set; }
    public string DisabledSprite { get; set; }
    public RectOffset Padding { get; set; } = new RectOffset();
}
