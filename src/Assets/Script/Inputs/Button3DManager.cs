/*
 * Turns touch input into button presses each frame. User_Input gathers the frame's touches into
 * three phase flags plus a pointer position, and Buttons applies them to the registered buttons.
 * Is_Button_Intersected tests a screen point against a button's rectangle projected through
 * cameraForProjection. pressedButton carries the held button across frames. A touch that ends over
 * it fires its event; a touch that ends elsewhere or drifts off only releases it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button3DManager : MonoBehaviour 
{
    public Camera cameraForProjection;
    /// <summary>
    /// Filled by each Button3D's Awake through RegisterButton, in addition to any entries set in
    /// the Inspector.
    /// </summary>
    public List<Button3D> buttons;
    
    private Button3D pressedButton;

    private Vector2 buttonLeftTopCorner;
    private Vector2 buttonRightBottomCorner;

    private Vector3 buttonPosition;

    private bool touch_hit;
    private bool touch_down;
    private bool touch_up;

    private Vector2 position;
   
    void Update()
    {
        Buttons();
    }

    public void RegisterButton(Button3D button)
    {
        buttons.Add(button);
    }
    private bool User_Input()
    {
        bool inputExistence = false;

        touch_hit = false;
        touch_down = false;
        touch_up = false;

        if (Input.touches.Length > 0)
        {
            inputExistence = true;
            for (int i = 0; i < Input.touches.Length; i++)
            {
                // Only the last touch's position survives the loop, while the flags collect phases
                // from every touch.
                position = Input.touches[i].position;

                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    touch_hit = true;
                }

                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    touch_up = true;
                }

                if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved)
                {
                    touch_down = true;
                }
            }
        }

        return inputExistence;
    }
    private void Buttons()
    {
        if (User_Input())
        {
            if (touch_hit)
            {
                foreach (Button3D button in buttons)
                {
                    // Every matching button is pressed, but pressedButton keeps only the last one
                    // in list order.
                    if ( button.gameObject.activeInHierarchy && button.isActive && Is_Button_Intersected(position, button))
                    {
                        if (button.eventOnTouch )
                        {
                            button.StartEvent();
                        }
                        else
                        {
                            button.Press();
                            pressedButton = button;
                        }
                    }
                }
            }

            // Dragging off the held button cancels it: the button is released without its event.
            if (touch_down && pressedButton != null && !Is_Button_Intersected(position, pressedButton))
            {
                pressedButton.Release();         
                pressedButton = null;
            }

            if (touch_up)
            {
                // looking for new buttonss which intersects with pointer
                foreach (var button in buttons)
                {
                    if (button.isActive && Is_Button_Intersected(position, button) && button == pressedButton)   
                    {
                        button.Release();                       
                        pressedButton = null;
                        button.StartEvent();
                    }
                }
                // A touch that ends away from the held button still releases it, so no button
                // stays pressed.
                if (pressedButton != null)
                {
                    pressedButton.Release();
                    pressedButton = null;
                }
            }

        }
    }
    private bool Is_Button_Intersected(Vector2 pointer, Button3D button)
    {
        buttonLeftTopCorner = cameraForProjection.WorldToScreenPoint(new Vector3(button.transform.position.x + button.position.x - button.bounds.x, button.transform.position.y + button.position.y + button.bounds.y, button.transform.position.z));
        buttonRightBottomCorner = cameraForProjection.WorldToScreenPoint(new Vector3(button.transform.position.x + button.position.x + button.bounds.x, button.transform.position.y + button.position.y - button.bounds.y, button.transform.position.z));

        // Screen y grows upward, so the projected top-left corner has the larger y, and the strict
        // comparisons exclude the edges. Example: with corners (100, 300) and (200, 250), the
        // point (150, 280) is inside but (100, 280) is not.
        if (buttonLeftTopCorner.x < pointer.x && pointer.x < buttonRightBottomCorner.x && buttonLeftTopCorner.y > pointer.y && pointer.y > buttonRightBottomCorner.y)
        {
            return true;
        }

        return false;
    }
}
