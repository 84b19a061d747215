// Stands in for dfTabstrip of the Daikon Forge GUI (a third-party Unity asset): a strip of tabs;
// the game's scripts only hold a reference to one.
public class dfTabstrip : dfControl
{
}
