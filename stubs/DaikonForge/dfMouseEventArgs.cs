// Stands in for dfMouseEventArgs of the Daikon Forge GUI (a third-party Unity asset): the event
// data passed to OnClick handlers; the game's scripts read none of its members.
public class dfMouseEventArgs
{
}
