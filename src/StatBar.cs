using UnityEngine;

/// <summary>
/// A non-static gui behaviour class that contains the rank and health status bar widget.
/// </summary>
public class StatBar : MonoBehaviour
{
    //----------------------------------
    // MONOBEHAVIOUR FUNCTIONS
    //----------------------------------

    private void Start()
    {

    }

    /// <summary>
    /// Both callbacks are empty, so this component does nothing at runtime.
    /// </summary>
    private void Update()
    {

    }
}
