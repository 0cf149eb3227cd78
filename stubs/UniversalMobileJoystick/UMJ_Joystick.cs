// Stand-in for UniversalMobileJoystick's UMJ_Joystick: an on-screen stick that turns a held touch or mouse press into a direction (nothing is drawn).
using UnityEngine;

namespace UniversalMobileJoystick
{
    /// <summary>
    /// UMJ_JoysticksManager feeds it: CheckPosition picks the presses that begin inside the stick's
    /// area, GetDefaultPosition sets where the press began, GetCurrentPosition where it is now, and
    /// ResetJoystickPosition lets it go. JSK_Direction is the offset from the start point divided by
    /// the stick's travel, at most 1 long; zero while nothing holds the stick.
    /// </summary>
    public class UMJ_Joystick : MonoBehaviour
    {
        // Centre of the touch area, in fractions of the screen width from the bottom-left corner.
        public Vector2 AreaCenter = new Vector2(0.15f, 0.15f);
        // Radius of the touch area, in fractions of the screen width.
        public float AreaRadius = 0.15f;
        // How far the stick travels to give a full direction, in fractions of the screen width.
        public float StickRadius = 0.06f;

        public int TouchID = -1;
        public bool TouchDown = false;

        public Vector2 JSK_Direction { get; private set; }

        private Vector2 areaCenterPixels;
        private float areaRadiusPixels;
        private float stickRadiusPixels;
        private Vector2 defaultPosition;

        public void JoystickAwake()
        {
            CalculationSizeAndPosition(Screen.width, false);
            ResetJoystickPosition();
        }

        /// <summary>
        /// Turns the area into pixels for this screen width. Setup mode changes nothing here, since
        /// nothing is drawn.
        /// </summary>
        public void CalculationSizeAndPosition(int screenWidth, bool setupMode)
        {
            areaCenterPixels = AreaCenter * screenWidth;
            areaRadiusPixels = AreaRadius * screenWidth;
            stickRadiusPixels = StickRadius * screenWidth;
        }

        public bool CheckPosition(Vector2 position)
        {
            return (position - areaCenterPixels).magnitude <= areaRadiusPixels;
        }

        public void GetDefaultPosition(Vector2 position)
        {
            defaultPosition = position;
            JSK_Direction = Vector2.zero;
        }

        public void GetCurrentPosition(Vector2 position)
        {
            if (stickRadiusPixels <= 0f)
            {
                JSK_Direction = Vector2.zero;
                return;
            }

            Vector2 direction = (position - defaultPosition) / stickRadiusPixels;
            float length = direction.magnitude;
            if (length > 1f)
                direction = direction / length;
            JSK_Direction = direction;
        }

        public void ResetJoystickPosition()
        {
            TouchDown = false;
            TouchID = -1;
            JSK_Direction = Vector2.zero;
        }
    }
}
