/*
 * Routes touch or mouse input to every UMJ_Joystick found under this object. Awake turns setup
 * mode off and multitouch on, collects the child joysticks and calls JoystickAwake on each. In
 * setup mode, Update collects them again and recalculates their size and position on every frame.
 * Every frame, each touch is checked against each joystick: a touch that begins inside a free
 * joystick claims it by finger id, later moves update it, and the end or cancel of that finger
 * resets it. Without multitouch, the left mouse button drives the same calls.
 */
using UnityEngine;

namespace UniversalMobileJoystick
{
    [ExecuteInEditMode()]
    [AddComponentMenu("UMJ/JoysticksManager")]
    public class UMJ_JoysticksManager : MonoBehaviour
    {
        public bool DV_SETUP_MODE;
        public bool Multitouch;

        /// <summary>
        /// Filled by JoyManagerSetup; it is null until Awake has run.
        /// </summary>
        private UMJ_Joystick[] JoyList;

        void Awake()
        {
            // Overrides whatever the inspector set, so the mouse path only runs if Multitouch is
            // turned off after Awake.
            this.DV_SETUP_MODE = false;
            this.Multitouch = true;
            this.JoyManagerSetup();
        }

        void JoyManagerSetup()
        {
            this.JoyList = this.gameObject.GetComponentsInChildren<UMJ_Joystick>();
            for(int count = 0; count < this.JoyList.Length; count++) 
            {
                this.JoyList[count].JoystickAwake();
            }
        }
        void Update()
        {
            // Collecting again on every frame picks up joysticks added or removed under this
            // object, then lays them out against the current screen width.
            if(this.DV_SETUP_MODE)
            {
                this.JoyManagerSetup();
                for(int count = 0; count < this.JoyList.Length; count++) 
                {
                    this.JoyList[count].CalculationSizeAndPosition(Screen.width, this.DV_SETUP_MODE);
                }
            }

            if(this.Multitouch == true)
            {
                // Every touch is offered to every joystick; the TouchDown and finger-id checks
                // decide which joystick, if any, reacts.
                for(int joy = 0; joy < Input.touchCount; joy++)
                {
                    for(int i = 0; i < this.JoyList.Length; i++) 
                    {
                        this.JoyTouchManagment(Input.GetTouch(joy), this.JoyList[i]);
                    }
                }
            }
            else
            {
                for(int i = 0; i < this.JoyList.Length; i++) 
                {
                    this.JoyMouseManagment(this.JoyList[i]);
                }
            }
        }

        void JoyTouchManagment(Touch touch, UMJ_Joystick Joystick)    
        {
            switch(touch.phase)
            {
                case TouchPhase.Began:
                {
                    // A joystick already held is not taken over by a second finger that lands on
                    // it.
                    if(Joystick.CheckPosition(touch.position) && Joystick.TouchDown == false) 
                    {
                        Joystick.TouchID = touch.fingerId;
                        Joystick.TouchDown = true;
                        Joystick.GetDefaultPosition(touch.position);
                    }
                }break;
                
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                {
                    if(Joystick.TouchID == touch.fingerId && Joystick.TouchDown == true)
                    {
                        Joystick.GetCurrentPosition(touch.position);
                    }
                }break;
                
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                {
                    // Only the finger id is compared here, so the end of the finger whose id
                    // matches TouchID resets the joystick.
                    if(Joystick.TouchID == touch.fingerId)
                    {
                        Joystick.ResetJoystickPosition();
                    }
                }break;
            }
        }

        void JoyMouseManagment(UMJ_Joystick Joystick)
        {
            // The mouse path never sets TouchID; TouchDown alone marks the joystick as held.
            if(Joystick.CheckPosition(Input.mousePosition) && Input.GetMouseButtonDown(0))
            {
                Joystick.TouchDown = true;
                Joystick.GetDefaultPosition(Input.mousePosition);
            }
            
            if(Joystick.TouchDown && Input.GetMouseButton(0))
            {
                Joystick.GetCurrentPosition(Input.mousePosition);
            }

            // Releasing the button resets every joystick, including ones that were not pressed.
            if(Input.GetMouseButtonUp(0))
            {
                Joystick.ResetJoystickPosition();
            }
        }
    }
}
