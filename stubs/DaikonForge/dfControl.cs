// Stands in for dfControl of the Daikon Forge GUI (a third-party Unity asset): the base of the
// GUI's controls, with the members the game's scripts use and the host side of a tap.
using System;
using System.Reflection;
using UnityEngine;

public class dfControl : MonoBehaviour
{
    // Showing or hiding a control shows or hides its GameObject.
    public bool IsVisible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public bool IsEnabled { get; set; } = true;

    // host side: what a tap on the control does. OnClick(dfControl, dfMouseEventArgs) is called
    // on every MonoBehaviour of the control's GameObject, then of each parent up to the root.
    public void Click()
    {
        if (!IsEnabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        var args = new dfMouseEventArgs();
        var types = new Type[] { typeof(dfControl), typeof(dfMouseEventArgs) };
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Transform t = transform; t != null; t = t.parent)
        {
            foreach (MonoBehaviour behaviour in t.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod("OnClick", flags, null, types, null);
                if (method != null)
                {
                    method.Invoke(behaviour, new object[] { this, args });
                }
            }
        }
    }
}
