/*
 * Stops a car once it finishes the race. When the lap event for this car reports more than
 * roadInfo.RoadCount completions, the handler records the first finisher, adds the car's match
 * time to the results, broadcasts OverGame, disables CarFormula and sets stop. FixedUpdate then
 * brakes in steps until speed falls below 0.1, zeroes it, and for a stop freezes the body,
 * broadcasts StopCompleted and calls ClearScript. In the Control game type, the same braking slows
 * the player's car while RightTurn.down is false, and pressing it enables driving again.
 */
using UnityEngine;

public class FinishHelper : BaseGame {
    public static string OverGame="over_game";
    public static string CompletedOneRoad="completed_one_road";
    public static string StopCompleted = "stop_completed";
    public float spendTime;
    public bool stop;

    float stopTime;

    public bool downSpeed;
    float rate = 0.9f;
    Vector3 endPosition;

    public override void Destroy()
    {
        Messenger.RemoveEventListener<int, Transform>(CompletedOneRoad, __CompletedOneRoadHandler);
    }

    protected override void InitListeners()
    {
        base.InitListeners();
        Messenger.AddEventListener<int, Transform>(CompletedOneRoad, __CompletedOneRoadHandler);
    }

    void __CompletedOneRoadHandler(int count,Transform car)
    {
        // The event reaches every car's helper, and only the one whose transform matches acts on
        // it.
        if (transform == car && roadInfo!=null)
        {
            // Finishing needs more completions than RoadCount; when RoadCount is 3, the event
            // carrying 4 finishes the race.
            if (count > roadInfo.RoadCount)
            {
                Debug.Log("Finish -> " + transform.name);
                NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("FinishCarLayer"));
                if (GameMatch.winCar == null)
                {
                    GameMatch.winCar = transform;
                }
                foreach (var a in gameMatch.GetAllCars())
                {
                    if (car == a.car)
                    {
                        UserTimeSpan userTimeSpan = new UserTimeSpan();
                        // spendTime in seconds becomes whole milliseconds, so 83.4567 s gives
                        // 83457 ms.
                        userTimeSpan.timeSpan = new System.TimeSpan(0, 0, 0, 0, Mathf.RoundToInt(gameMatch.spendTime * 1000));
                        userTimeSpan.userName = a.record.userName;
                        userTimeSpan.isMyCar = false;
                        if (myCar)
                        {
                            userTimeSpan.isMyCar = true;
                        }
                        gameMatch.rm.userTimeSpans.Add(userTimeSpan);
                    }
                }
                Messenger.DispatchEvent<Transform,int>(OverGame, transform,0);
                if (myCar)
                {
                    //最高速完成一个赛圈
                    if (raceCar.instantSpeed == (int)raceCar.topSpeedHour)
                    {
                        cmd.notify[5004] = 1;
                        
                        DailyHYDView.UpdateDaily(ST_type.ST_DAILY_4, 1);
                    }
                }
                //完成的时候不需要进行赛车控制
                raceCar.GetComponent<CarFormula>().enabled = false;
                raceCar.a = 0;
                stop = true;
                rate = 0.9f;
                checkState.check = false;
            }
        }
    }

    void FixedUpdate()
    {
        /* 处理缓慢停止 */
        if (GetComponent<Rigidbody>().isKinematic)
            return;

        downSpeed = false;

        if (GameMatch.gameType == GameType.Control && !RightTurn.down && myCar)
        {
            Vector3 v = GetComponent<Rigidbody>().velocity;

            if (v.magnitude > 0 && !raceCar.enabled)
            {
                if (directFixed.curRoad != null && directFixed.curRoad.GetComponent<RoadProperty>() != null)
                {
                    if (directFixed.curRoad.GetComponent<RoadProperty>().type == RoadType.Straight || directFixed.curRoad.GetComponent<RoadProperty>().type == RoadType.Curve)
                    {
                        downSpeed = true;
                    }
                }
            }
        }

        if (GameMatch.gameType == GameType.Control && RightTurn.down && myCar && !stop)
        {
            raceCar.enabled = true;
            directFixed.enabled = true;
            directFixed.middleLineFix = true;
        }
        if (stop || ((GameMatch.gameType == GameType.Control && !RightTurn.down) || downSpeed))
        {

            // If the input is released, raceCar is already disabled and there is no coasting, then
            // there is nothing to brake.
            if (!stop && !downSpeed && !raceCar.enabled)
            {
                return;
            }

            if (raceCar.enabled || downSpeed)
            {
                // Each 0.05 s of accumulated unscaled time scales velocity by rate once. About one
                // second gives 20 steps, which leaves 0.9^20, about 12% of the speed.
                if (stopTime > 0.05f)
                {
                    stopTime -= 0.05f;
                    raceCar.GetComponent<Rigidbody>().velocity *= rate;
                }
                stopTime += Time.deltaTime / Time.timeScale;
            }
            else
            {
                stopTime += Time.deltaTime / Time.timeScale;
            }

            Vector3 velocity = raceCar.GetComponent<Rigidbody>().velocity;
            if (velocity.magnitude < 0.1f)
            {
                raceCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                raceCar.instantSpeed = raceCar.showInstantSpeed = 0;
                // endPosition keeps the first stop point until braking ends and it is reset to
                // zero.
                if (endPosition == Vector3.zero)
                {
                    endPosition = transform.position;
                }
                raceCar.enabled = false;
                directFixed.middleLineFix = false;
                if (stop)
                {
                    Debug.Log("stop -> " + transform.name);
                    stop = false;
                    // Freezing the rigidbody makes later FixedUpdate calls return at once.
                    GetComponent<Rigidbody>().isKinematic = true;
                    Messenger.DispatchEvent<Transform>(StopCompleted, transform);
                    ClearScript();
                }
            }
        }
        else
        {
            endPosition = Vector3.zero;
        }
    }
}
