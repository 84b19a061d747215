// Stands in for dfProgressBar of the Daikon Forge GUI (a third-party Unity asset): a bar showing
// a value.

public class dfProgressBar : dfControl
{
    public float Value { get; set; }
}
