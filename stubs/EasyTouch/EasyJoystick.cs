// Stands in for EasyTouch's EasyJoystick, with the fields the game added to it. No touch input
// arrives on this platform: the stick stays centred and its events never fire.
using UnityEngine;

public class MovingJoystick
{
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickHandler(MovingJoystick move);

    public static event JoystickHandler On_JoystickTouchStart;
    public static event JoystickHandler On_JoystickMoveStart;
    public static event JoystickHandler On_JoystickMove;
    public static event JoystickHandler On_JoystickTouchUp;

    // Hides the stick's dead-zone texture (the game's own addition).
    public static bool mHideDeadTexture;

    public Vector2 JoystickAxis;
    public bool moveJoystickCenter;
    public Texture areaTexture;
    public Texture touchTexture;

    // The game's own additions.
    public bool inLoadingUI;
    public bool IsEmulatorDevice;
    public bool oneThird;

    // Lets go of the stick.
    public void Reset()
    {
        JoystickAxis = Vector2.zero;
    }
}
