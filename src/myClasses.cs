/*
 * Reads the current IMGUI event and returns the matched key: Ctrl+R only on a KeyDown event, and
 * Ctrl+B, G, H, Y or U whatever the event type; anything else gives KeyCode.None.
 */
using UnityEngine;

public class myClasses
{
    public static KeyCode keypressCheck()
    {
        Event e = Event.current;
        if (e.type == EventType.KeyDown && (e.control && e.keyCode == KeyCode.R))
        {
            return e.keyCode;
        }
        else
        {
            // No event type is checked from here on, so these keys also match on events other than
            // KeyDown, and G to U match with or without Ctrl.
            if (e.control && e.keyCode == KeyCode.B)
            {
                return e.keyCode;
            }
            else
            {
                if (e.keyCode == KeyCode.G)
                {
                    return e.keyCode;
                }
                else if (e.keyCode == KeyCode.H)
                {
                    return e.keyCode;
                }
                else if (e.keyCode == KeyCode.Y)
                {
                    return e.keyCode;
                }
                else if (e.keyCode == KeyCode.U)
                {
                    return e.keyCode;
                }
            }
        }
        return KeyCode.None;
    }
}
