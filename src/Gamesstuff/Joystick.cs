/*
 * A touch pad: true while any current touch lies in its area, lower edges included, upper
 * excluded.
 */
using UnityEngine;


[System.Serializable]
public class Joystick : MonoBehaviour
{
    public Rect area;

    public virtual bool IsFingerDown()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (area.Contains(Input.GetTouch(i).position))
                return true;
        }

        return false;
    }
}
