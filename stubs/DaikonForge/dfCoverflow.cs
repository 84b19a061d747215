// Stands in for dfCoverflow of the Daikon Forge GUI (a third-party Unity asset): a carousel of
// items with the index of the selected one.
using UnityEngine;

public class dfCoverflow : MonoBehaviour
{
    public int selectedIndex;
}
