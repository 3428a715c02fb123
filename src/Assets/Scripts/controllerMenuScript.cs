using System;
using UnityEngine;

[System.Serializable]
public class controllerMenuScript : MonoBehaviour
{
    private bool menuActive;
    private int buttonCount;
    private int currentIndex;
    private int useVertical; //1 if the Vertical axis moves through the buttons
    private int useHorizontal; //1 if the Horizontal axis moves through the buttons
    private int lastDirection; //Where the stick was pushed last frame, so each push steps once

    public virtual void Update()
    {
        // With no buttons there is nothing to select. This check also keeps the modulo below from
        // dividing by zero.
        if (!menuActive || buttonCount <= 0)
            return;

        //Step only on the frame the stick is pushed, not while it is held
        int direction = GetDirection();
        // Adding buttonCount keeps the sum non-negative before the modulo. For example, index 0
        // pushed back with 4 buttons gives (0-1+4)%4 = 3.
        if (direction != 0 && direction != lastDirection)
        {
            //1 is the next button, -1 the previous, wrapping around (as StartMenu reads the axes)
            currentIndex = (currentIndex + direction + buttonCount) % buttonCount;
        }
        lastDirection = direction;
    }

    public virtual void SetMenuActive(int buttons, int vertical, int horizontal)
    {
        buttonCount = buttons;
        useVertical = vertical;
        useHorizontal = horizontal;
        // Each activation starts again at the first button.
        currentIndex = 0;
        menuActive = true;

        //A stick still held from the last menu should not move this one
        lastDirection = GetDirection();
    }

    public virtual void SetMenuInactive()
    {
        menuActive = false;
    }

    public virtual int GetCurrentIndex()
    {
        return currentIndex;
    }

    private int GetDirection()
    {
        float axis = 0;
        // Vertical wins when both axes are enabled. Horizontal is read only while Vertical is at
        // rest.
        if (useVertical == 1)
            axis = Input.GetAxisRaw("Vertical");
        if (axis == 0 && useHorizontal == 1)
            axis = Input.GetAxisRaw("Horizontal");

        // Half deflection counts as a push. Anything smaller reads as 0, which re-arms the next
        // step.
        if (axis >= 0.5f)
            return 1;
        if (axis <= -0.5f)
            return -1;
        return 0;
    }
}
