/*
 * Keeps a device status strip current: a Wi-Fi or 3G/LTE icon with a level sprite, a battery fill
 * and an hh:mm clock. Start creates an event state and three event objects keyed by this type's
 * hash, and their handlers take network and battery values pushed through EventManager. While the
 * component is enabled, an UpdateBattery coroutine also polls Unity's battery level every 15
 * seconds. OnDestroy releases the same three event objects and the state, so the keys used in
 * Start and OnDestroy must match.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UI_Device_Info : MonoBehaviour
{
    [SerializeField]
    public UISprite LteIcon;
    [SerializeField]
    public UISprite WiFiIcon;
    [SerializeField]
    public UILabel Text;
    [SerializeField]
    public UISprite Battery;
    [SerializeField]
    public UISprite Charge;
    [SerializeField]
    public UISprite Step;
    [SerializeField]
    public UILabel Time;

    /// <summary>
    /// Last polled battery level. Because it starts at 0, the first poll writes the fill unless the
    /// device also reports 0.
    /// </summary>
    float BatteryLevel = 0f;

    enum CommonState
    {
        Default
    }
   
    /// <summary>
    /// The event state must exist before the event objects that register functions under it.
    /// Channels U_PING, BatteryState and BatteryStateIOS carry network level, battery percent and battery fraction.
    /// </summary>
    void Start()
    {
        CreateEventState();

        EventManager.EventObject _eventObject = EventManager.instance.CreateEventObject((int)EventGroups.EventGroupUI, (int)EventEnums.UIEvent.U_PING, this.gameObject);
        _eventObject.SetEventFunc(typeof(UI_Device_Info).GetHashCode(), (int)CommonState.Default, NetStateSetting, true);

        _eventObject = EventManager.instance.CreateEventObject((int)GameEventType.UnityInformation, (int)GameEventAction_UnityInfomation.BatteryState, this.gameObject);
        _eventObject.SetEventFunc(typeof(UI_Device_Info).GetHashCode(), (int)CommonState.Default, BatterySetting, true);

        _eventObject = EventManager.instance.CreateEventObject((int)GameEventType.UnityInformation, (int)GameEventAction_UnityInfomation.BatteryStateIOS, this.gameObject);
        _eventObject.SetEventFunc(typeof(UI_Device_Info).GetHashCode(), (int)CommonState.Default, BatterySettingIso, true);

        NetSpriteSetting("01");

        if (Battery != null)
        {
            Battery.fillAmount = 1f;
        }
        if (Charge != null)
        {
            Charge.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Started by name so that OnDisable can stop it with the same string.
        StartCoroutine("UpdateBattery");
    }

    private void OnDisable()
    {
        StopCoroutine("UpdateBattery");
    }

    void OnDestroy()
    {
        EventManager.instance.ReleaseEventObject((int)EventGroups.EventGroupUI, (int)EventEnums.UIEvent.U_PING);
        EventManager.instance.ReleaseEventObject((int)GameEventType.UnityInformation, (int)GameEventAction_UnityInfomation.BatteryState);
        EventManager.instance.ReleaseEventObject((int)GameEventType.UnityInformation, (int)GameEventAction_UnityInfomation.BatteryStateIOS);

        // Released after its event objects, mirroring Start, where the state is created before
        // them.
        EventManager.instance.ReleaseEventState(typeof(UI_Device_Info).GetHashCode());
    }


    void CreateEventState()
    {
        EventManager.instance.CreateEventState(typeof(UI_Device_Info).GetHashCode(), (int)CommonState.Default, (int)CommonState.Default
                                               , () => {
                                                   return true;
                                               });
    }

    [SerializeField]
    const float UPDATETIME = 15f;
    /// <summary>
    /// Runs until OnDisable stops it. Each pass polls before waiting, so enabling the component
    /// refreshes the fill at once.
    /// </summary>
    IEnumerator UpdateBattery()
    {
        while (true)
        {
            BatterySettingIsoTest();
            yield return new WaitForSeconds(UPDATETIME);
        }
    }

    void BatterySetting(EventManager.EventParam event_param_)
    {
        // The payload must be a string holding an integer percent, and int.Parse throws on
        // anything else. For example, "75" gives a fill of 0.75.
        string batteryState = (string)event_param_.param;
        int percent = int.Parse(batteryState);

        if (Step != null)
        {
            Step.fillAmount = (float)percent / (float)100;
        }
    }

    void BatterySettingIsoTest()
    {
        float batteryState = UnityEngine.SystemInfo.batteryLevel;

        // Only a changed level is written, so an unchanged reading leaves the sprite alone.
        if (BatteryLevel.Equals(batteryState) == false)
        {
            BatteryLevel = batteryState;

            if (Step != null)
            {
                Step.fillAmount = batteryState;
            }
        }
    }

    void BatterySettingIso(EventManager.EventParam event_param_)
    {
        // This payload is a fraction used directly as the fill. The unboxing cast needs a boxed
        // float.
        float batteryState = (float)event_param_.param;

        LogMgr.Log(LogEnum.Default, string.Format("BatteryState : {0}", batteryState));

        if (Step != null)
        {
            Step.fillAmount = batteryState;
        }
    }

    void TimeSetting()
    {
        if (Time != null)
        {
            // The 0# format pads each value to two digits, so 9:05 shows as "09:05". It runs only
            // from NetSpriteSetting, so the clock changes at start and on each network event.
            Time.text = string.Format("{0:0#}:{1:0#}", System.DateTime.Now.Hour, System.DateTime.Now.Minute);
        }
    }

    void NetStateSetting(EventManager.EventParam event_param_)
    {
        int netState = (int)event_param_.param;
        string netHand = string.Empty;
        // Level bands map to sprite suffixes: below 0 gives "04", 0 to 99 gives "01", 100 to 199
        // gives "02", and 200 and up gives "03". A level of 150 selects icon_wifi_02 or
        // icon_3g_02.
        if (netState < 0)
        {
            netHand = "04";
        }
        else if (netState < 100)
        {
            netHand = "01";
        }
        else if (netState < 200)
        {
            netHand = "02";
        }
        else
        {
            netHand = "03";
        }

        NetSpriteSetting(netHand);
    }

    const string DeviceIconWifi = "icon_wifi_";
    const string DeviceIconLTE = "icon_3g_";

    void NetSpriteSetting(string spriteNum)
    {
        // The icon family follows reachability at call time. A local-area connection shows the
        // Wi-Fi icon and label, and any other state, including no connection, shows the 3G/LTE
        // ones.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (LteIcon != null)
            {
                LteIcon.gameObject.SetActive(false);
            }
            if (WiFiIcon != null)
            {
                WiFiIcon.gameObject.SetActive(true);
            }
            if (WiFiIcon != null)
            {
                WiFiIcon.spriteName = string.Format("{0}{1}", DeviceIconWifi, spriteNum);
            }
            if (Text != null)
            {
                Text.text = "WIFI";
            }
        }
        else
        {
            if (LteIcon != null)
            {
                LteIcon.gameObject.SetActive(true);
            }
            if (WiFiIcon != null)
            {
                WiFiIcon.gameObject.SetActive(false);
            }
            if (LteIcon != null)
            {
                LteIcon.spriteName = string.Format("{0}{1}", DeviceIconLTE, spriteNum);
            }
            if (Text != null)
            {
                Text.text = "3G/LTE";
            }
        }

        TimeSetting();
    }
}
