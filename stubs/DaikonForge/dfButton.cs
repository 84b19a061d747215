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

    private string text = "";
    private ButtonState state = ButtonState.Default;
    private string backgroundSprite;
    private string hoverSprite;
    private string focusSprite;
    private string pressedSprite;
    private string disabledSprite;
    private RectOffset padding = new RectOffset();

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public ButtonState State
    {
        get { return state; }
        set { state = value; }
    }

    public string BackgroundSprite
    {
        get { return backgroundSprite; }
        set { backgroundSprite = value; }
    }

    public string HoverSprite
    {
        get { return hoverSprite; }
        set { hoverSprite = value; }
    }

    public string FocusSprite
    {
        get { return focusSprite; }
        set { focusSprite = value; }
    }

    public string PressedSprite
    {
        get { return pressedSprite; }
        set { pressedSprite = value; }
    }

    public string DisabledSprite
    {
        get { return disabledSprite; }
        set { disabledSprite = value; }
    }

    public RectOffset Padding
    {
        get { return padding; }
        set { padding = value; }
    }
}
