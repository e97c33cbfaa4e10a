/*
 * Base for GUI elements that follow a target Transform. SetMode picks the update function that
 * LateUpdate runs each frame, and Awake defaults it to world space. World-space mode projects the
 * target through the main camera into the GUI camera and scales the element with camera zoom.
 * Screen-space mode copies the target position directly.
 */
using UnityEngine;

public class FloatingElement : MonoBehaviour 
{
    public delegate void EventHandler();
    public EventHandler updateFunc;

    protected Vector3 pos;
    protected Vector3 offset;
    protected Transform target;
    protected FloatingElementMode mode;

    protected virtual void Awake()
    {
        SetMode(FloatingElementMode.WorldSpace);
    }

    public virtual void SetTarget(Transform target)
    {
        this.target = target;
        offset = Vector3.zero;
    }

    public virtual void SetTarget(Transform target, Vector3 offset)
    {
        this.target = target;
        this.offset = offset;
    }

    public void SetMode(FloatingElementMode mode)
    {
        this.mode = mode;

        switch (mode)
        {
            case FloatingElementMode.WorldSpace:
                updateFunc = WorldSpaceUpdate;
                break;

            case FloatingElementMode.ScreenSpace:
                updateFunc = ScreenSpaceUpdate;
                break;
        }
    }

    private void LateUpdate()
    {
        updateFunc();
    }

    protected virtual void WorldSpaceUpdate()
    {
        // Mathf.Lerp clamps its factor to 0..1, so scale stays between 0.5 and 1. For example, a
        // scaleFactor of 0.5 gives a scale of 0.75.
        transform.localScale = Vector3.one * Mathf.Lerp(0.5f, 1, GameCamera.scaleFactor);
        if(target != null)
        {
            pos = Camera.main.WorldToViewportPoint(target.position + Vector3.up * 2 + offset);
            pos = GUIManager.guiCamera.ViewportToWorldPoint(pos);
            pos.z = 0;

            transform.position = pos;
        }
    }

    protected virtual void ScreenSpaceUpdate()
    {
        transform.localScale = Vector3.one;

        if (target != null)
        {
            pos = target.position + offset;
            // Screen-space mode uses a fixed depth of -1, while world-space mode uses 0.
            pos.z = -1;

            transform.position = pos;
        }
    }

}
