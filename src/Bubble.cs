/*
 * Forwards a tap point to OnTap handlers on the parent, if there is a parent.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    private void OnTap(Vector3 point)
    {
        if (transform.parent != null)
            transform.parent.SendMessage("OnTap", point, SendMessageOptions.DontRequireReceiver);
    }
}
