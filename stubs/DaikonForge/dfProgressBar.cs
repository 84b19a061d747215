// Stands in for dfProgressBar of the Daikon Forge GUI (a third-party Unity asset): a bar showing
// a value.

public class dfProgressBar : dfControl
{
    private float value;

    public float Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
