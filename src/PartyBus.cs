/*
 * Applies the saved look of the car named CarName. It loads paint and wheel textures from
 * Resources/CarTex onto the two materials and swaps wheel models through each
 * PartyBusWheelChanger. When an RCC controller is present, it also sets steering and top speed
 * from the car's level, and it refreshes again on each FreashPartyBusSurface notification.
 */
using UnityEngine;
using DG.Tweening;
using GameDataEditor;

public class PartyBus : MonoBehaviour {
    public Material body;
    public Material wheel;
    public GameObject[] borads;
    public GameObject[] boradHolders;
    public Transform lan;
    public GameObject nowConnetBody;

    public PartyBusWheelChanger[] wheelChangers;

    public string CarName = "car1";

    /// <summary>
    /// wheelChangers has to be filled, in the inspector or from this menu, before a refresh uses
    /// it.
    /// </summary>
    [ContextMenu("GetWheelChange")]
    public void GetWheelChange()
    {
        wheelChangers = gameObject.GetComponentsInChildren<PartyBusWheelChanger>();
    }
	void Awake () {
        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
    }

    public void FreashPartyBusSurface()
    {

        GDECarData data;
        GDEDataManager.DataDictionary.TryGetCustom(CarName, out data);
        if (data!=null)
        {
            Texture tex = null;
            if (body!=null)
            {
                
                tex = Resources.Load<Texture>("CarTex/" + data.nowpaint.resouce);
                body.SetTexture("_MainTex", tex);
            }
            if (wheel!=null)
            {
                tex = Resources.Load<Texture>("CarTex/" + data.nowwheel.resouce);
                wheel.SetTexture("_MainTex", tex);

            }

            for (int i = 0; i < wheelChangers.Length; i++)
            {
                wheelChangers[i].UpdateWheel(data.nowwheel);
            }
            if (GetComponent<RCCCarControllerV2>()!=null)
            {
                // Stats grow linearly with level: handl 30, handlAdd 2 and nowLevel 3 give a steer
                // angle of 36.
                GetComponent<RCCCarControllerV2>().steerAngle=data.handl+data.nowLevel * data.handlAdd;
                GetComponent<RCCCarControllerV2>().maxspeed=data.speed + data.nowLevel * data.speedAdd;
            }
        }
    }
}
