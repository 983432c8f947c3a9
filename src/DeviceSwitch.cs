/*
 * Each switch listens for a broadcast device check carrying a car. A switch that isn't automatic
 * compares the car's current road with roadIndex. If the car's DeviceHelper accepts the trigger,
 * the switch reports failure or success by distance band.
 */
using UnityEngine;

public class DeviceSwitch : MonoBehaviour 
{
    public static string DEVICE_CHECK = "device_check";
    public int roadIndex;           //道路序号
    public DeviceType deviceType;   //设备类型
    public bool auto;               //自动请求
    public Transform target;
    public static float abledArea = 1f;
    public static float unabledArea = 2f;

    void Start()
    {
        Messenger.AddEventListener<GameObject>(DEVICE_CHECK, __DeviceCheckHandler);
    }

    void OnDestroy()
    {
        Messenger.RemoveEventListener<GameObject>(DEVICE_CHECK, __DeviceCheckHandler);
    }

    void __DeviceCheckHandler(GameObject car)
    {
        DirectFixed df = car.GetComponent<DirectFixed>();
        DeviceHelper helper = car.GetComponent<DeviceHelper>();
        //自动请求就不需要检查
        if (auto)
            return;
        //不是自动请求，要进行道路匹配
        if (df.curRoad != null)
        {
            // The road number is the second character of the road's name, so a name like "r3"
            // gives 3. A non-digit there makes int.Parse throw.
            int index = int.Parse(df.curRoad.name.Substring(1, 1));
            if (index == roadIndex)
            {
                //道路匹配之后再进行距离匹配
                float distance = Vector3.Distance(car.transform.position, transform.position);
                if (helper.CheckTrigger(this))
                {
                    // With the defaults, a distance in (1, 2] fails and a distance below 1
                    // succeeds. Exactly 1, or anything beyond 2, calls neither handler.
                    if (distance <= unabledArea && distance > abledArea)
                    {
                        Debug.Log("Failed.");
                        helper.FailedHandler(this);//设备未成功启动
                    }
                    else if (distance < abledArea)
                    {
                        Debug.Log("Successed.");
                        helper.SuccessHandler(this);
                    }
                }
            }
        }
    }
}
