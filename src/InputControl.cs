/*
 * Turns mouse and touch input into one pointer state and routes it by the current InputState. In
 * Store the state is copied into the Store component, and in Gameplay a press starts a left or
 * right tap on the Player. In every state, a release activates the first matching Button2D from
 * that state's list. As a plain class, its owner must call Update each frame; FlushInput makes the
 * next read skip.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class InputControl
{
    public InputState state;
    public Camera Camera;
    public Store StoreComponent_input;
    public Player PlayerComponent_input;
    public Leaderboard LeaderboardComponent;
    public bool isStore;
    public bool isGameplay;
    public bool isRebriefing;
    public List<Button2D> gameplayButtonsList;
    public List<Button2D> rebriefButtonsList;
    public List<Button2D> pauseButtonsList;
    public List<Button2D> noAdsButtonList;
    public List<Button2D> storeButtonsList;

    private bool touch_hit;
    private bool touch_down;
    private bool touch_up;
    private Vector2 position;

    /// <summary>
    /// Starts in the Store state.
    /// </summary>
    public InputControl()
    {
        this.state = InputState.Store;
    }

    private bool isFlushed;

    /// <summary>
    /// Clears the pointer flags and pushes the cleared state, with the last position, to the Store
    /// component. It also marks the next GettingInput call to skip reading, so Update ignores input
    /// for that call.
    /// </summary>
    public void FlushInput()
    {
        this.isFlushed = true;
        this.touch_hit = false;
        this.touch_down = false;
        this.touch_up = false;

        this.StoreComponent_input.pointerPosition = position;
        this.StoreComponent_input.isPickerHit = touch_hit;
        this.StoreComponent_input.isPickerReleased = touch_up;
        this.StoreComponent_input.isPickerStaying = touch_down;
    }

    public Vector2 GetPointerPosition()
    {
        return position;
    }

    /// <summary>
    /// The flags are rebuilt on every call. Only the mouse checks set the return value; touches
    /// update the flags and position but do not by themselves make it true. In the press frame both
    /// touch_hit and touch_down are set, because GetMouseButton is also true then.
    /// </summary>
    bool GettingInput()
    {
        bool gettingInput = false;

        if (!this.isFlushed)
        {
            this.touch_hit = false;
            this.touch_down = false;
            this.touch_up = false;

            if (Input.GetMouseButtonDown(0))
            {
                this.touch_hit = true;
                gettingInput = true;
                this.position = Input.mousePosition;
            }

            if (Input.GetMouseButton(0))
            {
                this.touch_down = true;
                gettingInput = true;
                this.position = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                this.touch_up = true;
                gettingInput = true;
                this.position = Input.mousePosition;
            }

            if (Input.touches.Length > 0)
            {
                // With several touches the flags from all of them combine, and position ends on
                // the last touch in the array.
                foreach (Touch touch in Input.touches)
                {
                    this.position = touch.position;
                    if (touch.phase == TouchPhase.Began)
                    {
                        this.touch_hit = true;
                    }
                    if (touch.phase == TouchPhase.Ended)
                    {
                        this.touch_up = true;
                    }
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        this.touch_down = true;
                    }
                }
            }
        }
        else
        {
            this.isFlushed = false;
        }

        return gettingInput;
    }

    /// <summary>
    /// Projects the button's two corner points to screen space, where y grows upward. The pointer
    /// must lie below leftTop.y and above rightBottom.y. The comparisons are strict, so a pointer
    /// exactly on an edge misses.
    /// </summary>
    bool CheckIntersection(Vector3 _leftTop, Vector3 _rightBottom)
    {
        Vector2 leftTop = Camera.WorldToScreenPoint(_leftTop);
        Vector2 rightBottom = Camera.WorldToScreenPoint(_rightBottom);

        if (position.x > leftTop.x && position.x < rightBottom.x && position.y > rightBottom.y && position.y < leftTop.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only buttons active in the hierarchy are tested, and only the first hit in list order gets
    /// Action, so list order decides between overlapping buttons.
    /// </summary>
    void CheckButtonArray(List<Button2D> _buttons)
    {
        foreach (Button2D button in _buttons)
        {
            if (button.gameObject.activeInHierarchy == true)
            {
                if (CheckIntersection(button.GetLeftTopPoint(), button.GetRightBottomPoint()))
                {
                    button.Action();
                    break;
                }
            }
        }
    }

    public void Update()
    {
        if (GettingInput())
        {
            switch (this.state)
            {
                case (InputState.Store):
                    {
                        // Pointer state goes to the Store on every call that got input, not just
                        // on release.
                        this.StoreComponent_input.pointerPosition = position;
                        this.StoreComponent_input.isPickerHit = touch_hit;
                        this.StoreComponent_input.isPickerReleased = touch_up;
                        this.StoreComponent_input.isPickerStaying = touch_down;
                        if (this.touch_up)
                        {
                            CheckButtonArray(this.storeButtonsList);
                        }
                    }
                    break;
                case (InputState.Gameplay):
                    {
                        // Presses in the top 20% of the screen are not passed to the player,
                        // because screen y starts at the bottom. On a 1080-pixel screen only
                        // presses below y 864 count. A press right of the integer half width is a
                        // right tap; anything else is a left tap.
                        if (this.touch_hit && position.y < Screen.height - Screen.height * 0.2f)
                        {
                            if (position.x > Screen.width/2)
                            {
                                this.PlayerComponent_input.Initiate_Right_Tap();
                            }
                            else
                            {
                                this.PlayerComponent_input.Initiate_Left_Tap();
                            }
                        }

                        if (this.touch_up)
                        {
                            CheckButtonArray(this.gameplayButtonsList);
                        }
                    }
                    break;
                case (InputState.Rebriefing):
                {
                    // Rebriefing, Pause and NoAdsDialog react only to releases, each with its own
                    // button list.
                    if (this.touch_up)
                    {
                        CheckButtonArray(this.rebriefButtonsList);
                    }
                }
                break;
                case (InputState.Pause):
                {
                    if (this.touch_up)
                    {
                        CheckButtonArray(this.pauseButtonsList);
                    }
                }
                break;
                case (InputState.NoAdsDialog):
                {
                    if (this.touch_up)
                    {
                        CheckButtonArray(this.noAdsButtonList);
                    }
                }
                break;
            }
            
        }
    }
}
