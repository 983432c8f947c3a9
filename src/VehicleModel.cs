/*
 * Holds the summed stats and scene objects of one car. InstallCar sums the vehicle's Acc
 * properties into the stat fields and places an empty holder. LoadChassis then fills m_parts,
 * builds the chassis and, through LoadModel callbacks that run at once, every other part at mount
 * points found by name. Loading a part adds its CarPart stats and uninstalling subtracts them, so
 * the fields stay a running sum. Installs and uninstalls move Accs between the car and the user's
 * pool and are logged as cancelling ±1 operations, which SendModification turns into server
 * requests.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using gnet;

//车辆模型
public class VehicleModel
{
    //基础属性
    public float maxpower;   //发动机的基础值
    public float maxdura;    //底盘的基础值
    public float acc;        //底盘的 -发动机的 +芯片的
    public float burst;      //发动机的*芯片的+绝影的基础值 爆发
    public float wsta;       //变速器的+悬挂的+改装件 + 绝影的*自检 弯道稳定性
    public float zsta;       //底盘的+芯片的 直线稳定性
    public float psta;       //悬挂的 + 芯片的 +绝影的基础值 坡面稳定性
	public float mass;       //轮胎的+绝影的+变速器的+悬挂的+芯片的  重量
    public float greenpower; //绝影的*车身开启页 减少的发动机的% 发动机的 节电
    public float greendura;  //减少的变速器的% 底盘的 磨损
    public float maxcp;      //绝影的  Cp上限
    public float spendcp;    //重量*CP基础 重量启动后的CP+芯片的 CP消耗 
    public float power;      //电量
    public float dura;       //耐久

	public int m_aid;        //草船汽车的id
	/// <summary>
	/// Stays -1 until InstallCar stores the index, which also sets the holder's x offset.
	/// </summary>
	public int m_displayidx = -1; //展示汽车的序号

	public int m_company;    //汽车厂商
	public int m_grade;      //汽车评级
	public int m_exp;        //汽车经验
	/// <summary>
	/// Counts installed parts other than the battery and the chassis; LoadChassis and
	/// InstallCarPart raise it and UninstallCarpart lowers it.
	/// </summary>
	public int m_partCount;

	public string m_name;    //汽车名字

	public GameObject m_holder;      
	public GameObject m_Chassis;
    public Vehicle m_vehicle;        //汽车的底盘
    public Acc m_accChasis;          //底盘的acc
    public Acc m_accPower;           //电池的acc

    public InstallCarAnime m_installAnimation;
    private bool m_bModelLoaded;
    /// <summary>
    /// Counts down the part models still to be placed after the chassis; __LoadPartModelHandler
    /// reports the car as ready when it reaches zero.
    /// </summary>
    private int loadedcount;
    public Chip chipUp = new Chip();
    /// <summary>
    /// Keyed by CarPart id, not by acc key, and holds every scene object placed for that part, such
    /// as four wheels or a shaft per swing-arm point.
    /// </summary>
    public Dictionary<int, List<GameObject>> m_all_parts = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// Keyed by the same acc key as m_vehicle.accs, so each CarPart here must have a matching Acc
    /// there.
    /// </summary>
    public Dictionary<int, CarPart> m_parts = new Dictionary<int, CarPart>();
    public Dictionary<int, List<Chip>> m_chips = new Dictionary<int, List<Chip>>();
    /// <summary>
    /// Pending install/uninstall steps; AddOperation lets opposite steps on the same acc cancel,
    /// and SendModification empties it.
    /// </summary>
    public List<Operation> m_op_list = new List<Operation>();
    public bool ModelLoaded
    {
        get { return m_bModelLoaded; }
    }

    /*清除加消耗* */
    public void DecPower(float _power)
    {
        // Only the first part with a positive maxPower and a matching Acc is drained, because of
        // the break. Parts without an Acc are logged and skipped, and the car-wide power falls
        // even if no Acc was found.
        foreach (KeyValuePair<int, CarPart> pair in m_parts)
        {
            if (pair.Value.maxPower > 0)
            {
                if (m_vehicle.accs.ContainsKey(pair.Key))   //找到电池acc
                {
                    // PT_DIANLIANG holds the remaining charge of the battery Acc and is floored at
                    // zero rather than going negative.
                    float overPower = m_vehicle.accs[pair.Key].property[(int)AccEnum.PT_DIANLIANG];
                    if (overPower > _power)
                    {
                        m_vehicle.accs[pair.Key].property[(int)AccEnum.PT_DIANLIANG] = overPower - _power;
                    }
                    else
                    {
                        m_vehicle.accs[pair.Key].property[(int)AccEnum.PT_DIANLIANG] = 0;
                    }
                    break;
                }
                else
                {
                    Debug.LogError("fatal error in Repair: m_part is not consistant with m_vehicle");
                }
            }
        }
        power -= _power;
        if (power < 0) { power = 0; }
    }

    /// <summary>
    /// Spreads the wear over every endurance part in the order built below, draining each part's
    /// remaining wear in turn. It also lowers the car-wide dura value.
    /// </summary>
    public void DecDura(float _dura)
    {
        dura -= _dura;
        List<Acc> vacc = new List<Acc>();
        foreach (KeyValuePair<int, CarPart> pair in m_parts)
        {
            if (pair.Value.maxEndure > 0)
            {
                Debug.Log("============ acc:" + pair.Value.name + " id:" + pair.Value.id);
                if (m_vehicle.accs.ContainsKey(pair.Key))   //找到
                {
                    // Insertion sort: the new Acc goes before the first stored Acc whose id is
                    // larger than this part's id, so vacc ends up in ascending order. Example:
                    // stored ids 4, 9 and incoming 6 give 4, 6, 9.
                    bool add = true;
                    for (int i = 0; i < vacc.Count; i++)
                    {
                        if (vacc[i].id > pair.Value.id)
                        {
                            vacc.Insert(i, m_vehicle.accs[pair.Key]);
                            add = false;
                            break;
                        }
                    }
                    if (add)
                    {
                        vacc.Add(m_vehicle.accs[pair.Key]);
                    }
                }
                else
                {
                    Debug.LogError("fatal error in Repair: m_part is not consistant with m_vehicle");
                    // A part with endurance but no Acc means m_parts and the vehicle are out of
                    // step, and this is handled as a fatal state.
                    MainStart.Shutdown(true, true);
                }
            }
        }
        foreach (Acc i in vacc)
        {
            float sunhao = i.property[(int)AccEnum.PT_SUNHAO];
            Debug.Log("=============== acc:" + i.id + " sunhao:" + sunhao + " dura:" + _dura);
        }
        // Each part absorbs as much of the remaining wear as its PT_SUNHAO holds; once one part
        // covers the rest, the method returns early. Example: parts holding 3 and 10 with _dura 5
        // leave 0 and 8.
        foreach (Acc i in vacc)
        {          
            float sunhao = i.property[(int)AccEnum.PT_SUNHAO];
            Debug.Log("=============== acc:" + i.id + " sunhao:" + sunhao + " dura:" + _dura);
            if (sunhao >= _dura)
            {               
                i.property[(int)AccEnum.PT_SUNHAO] -= _dura;
                return;
            }
            else
            {
                i.property[(int)AccEnum.PT_SUNHAO] = 0;
                _dura -= sunhao;
            }
        }
        // Reached only when no single part's remaining PT_SUNHAO covered the rest of _dura.
        if (dura < 0)
        {
            dura = 0;
        }     
    }

    /*在汽车等级经验属性变化时会被调用 */
    public void upExp(int exp)
    {
        // Adds experience and carries any overflow across level thresholds. Each threshold comes
        // from CarLevelExpDB for the current level.
        GameUser.Instance.lastUpExp = exp;
        int newExp = m_vehicle.exp + exp;
        CarLevelExp levelExp = CarLevelExpDB.GetCarLevelExp(m_vehicle.level);

        int curLevelExp = levelExp.exp;

        // A threshold of 0 ends the loop, which keeps it from spinning forever. Example: exp 80 +
        // 50 with threshold 100 gives one level up and 30 left over; if the next threshold is 100
        // again, the loop stops there.
        while (newExp >= curLevelExp && curLevelExp != 0)
        {
            GameUser.Instance.m_vehicles.cars[m_aid].level += 1;
            newExp -= curLevelExp;
            // Each level gained grants the CP bonus of the level it is raised from.
            GameUser.Instance.FlushUpCp(levelExp.upCp);
            levelExp = CarLevelExpDB.GetCarLevelExp(m_vehicle.level);
            curLevelExp = CarLevelExpDB.GetExp(m_vehicle.level);
        }
        // When the new level's threshold is 0, the stored experience is reset to 0 instead of
        // keeping the remainder.
        if (curLevelExp == 0)
        {
            m_vehicle.exp = 0;
            newExp = 0;
        } 
        else
        {
            m_vehicle.exp = newExp;
        }


        // The same remainder is also written to the user's copy of this car, if it is there.
        if (GameUser.Instance.m_vehicles.cars.ContainsKey(m_aid))
        {
            GameUser.Instance.m_vehicles.cars[m_aid].exp = newExp;
        }
    }

    /*车子的改变属性*/
    protected void RetriveProperty(Acc _acc, int add = 1)
    {
        // Any add value other than 1 subtracts instead of adding. ExchangeAcc passes 0 when an Acc
        // leaves the car, so the same table undoes exactly what adding it did. Example: PT_ACC 5
        // with add 0 lowers acc by 5.
        if (_acc != null)
        {
            foreach (KeyValuePair<int, float> pair in _acc.property)
            {
                float value = pair.Value;
                if (add != 1)
                {
                    value = -value;
                }
                switch ((AccEnum)pair.Key)
                {
                    case AccEnum.PT_DIANLIANG:
                        power += value;
                        break;

                    case AccEnum.PT_SUNHAO:
                        dura += value;
                        break;

                    // Chip values are scaled by the Utils ratios before they join the stat, while
                    // the matching part values (PT_MX, PT_ACC) are added as they are.
                    case AccEnum.CHIP_JISU:
                        burst += value / Utils.BURST_RATIO;
                        break;

                    case AccEnum.PT_MX:
                        burst += value;
                        break;

                    case AccEnum.CHIP_JIASU:
                        acc += value / Utils.ACC_RATIO;
                        break;

                    case AccEnum.PT_ACC:
                        acc += value;
                        break;

                    case AccEnum.PT_ZSTA:
                    case AccEnum.CHIP_ZHIXIAN:
                        zsta += value;
                        break;

                    case AccEnum.PT_WSTA:
                    case AccEnum.CHIP_GUOWAN:
                        wsta += value;
                        break;

                    case AccEnum.PT_PSTA:
                    case AccEnum.CHIP_PODAO:
                        psta += value;
                        break;

                    case AccEnum.PT_MASS:
                    case AccEnum.CHIP_ZHONGLIANG:
                        mass += value;
                        break;

                    case AccEnum.PT_CP:
                    case AccEnum.CHIP_CP:
                        spendcp += value;
                        break;

                    case AccEnum.PT_LOSS:
                        greendura += value;
                        break;

                    case AccEnum.PT_JIEDIAN:
                        greenpower += value;
                        break;

                    case AccEnum.PT_MAXCP:
                        maxcp += value;
                        break;

                    case AccEnum.PT_MAXPOWER:
                        maxpower += value;
                        break;

                    // Property keys with no case here leave every stat unchanged.
                    default:
                        break;
                }
            }
        }
    }

    /*累加基础属性*/
    protected bool InitData(Vehicle _vehicle)
    {
        // An unknown car id fails before any stat is touched. The caller has already stored m_aid
        // and m_vehicle.
        Car car = CarDB.GetCar(_vehicle.id);
        if (car == null)
        {
            Debug.LogError("car(" + _vehicle.id + ") does not exists");
            return false;
        }
        m_name = car.name;
        m_exp = _vehicle.exp;
		m_grade = _vehicle.level;
		// Sums every Acc on the vehicle into the stat fields. The CarPart stats are added later by
		// LoadModel, so a loaded car holds both.
		foreach(Acc acc in _vehicle.accs.Values)
		{
            RetriveProperty(acc, 1);
		}
        return true;
    }

    /* 安装车子 */
    public bool InstallCar(int aid, Vehicle _vehicle, int car_idx, bool _bLoad = false)
    {
        m_aid = aid;
        m_vehicle = _vehicle;
        if (!InitData(_vehicle))
        {
            return false;
        }
		
		// The holder is named after the acc id. If no VehicleSpot object exists it stays at the
		// scene root, and the offsets below then act in world space.
		m_holder = new GameObject("Car_" + aid);
		GameObject HolderStart = GameObject.Find("VehicleSpot");
		if(HolderStart!=null)
			FuckUtils.AddChild (HolderStart, m_holder);
		else
			Debug.LogError("not find race");
		m_displayidx = car_idx;
		Debug.Log("=========== Car_"+aid+" is: "+car_idx);
		// Cars are laid out along -x, two units apart. Example: car_idx 3 sits at x = -6.
		m_holder.transform.localPosition = new Vector3 (car_idx*-2.0f,0,0);  //车子的位置偏移
		m_holder.transform.Rotate(new Vector3(0, -40, 0));         //旋转角度
		m_holder.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
        // With _bLoad false only the holder exists; LoadChassis must be called later to build the
        // models.
        if (_bLoad)
        {
            LoadChassis();
        }
        return true;
    }

	/*加载底盘*/
	public bool LoadChassis()
	{	
		// Uses m_parts.Add, so a second call on the same car throws on keys that are already
		// present. If a part lookup fails, it returns false with m_parts only partly filled.
		CarPart chassisPart = null;
        foreach (KeyValuePair<int, Acc> kv in m_vehicle.accs)
        {
			int key = kv.Key;
            Acc value = kv.Value;
			CarPart carPart = CarPartDB.GetModelAssetInfo(value.id);
			if(carPart == null)
			{
				Debug.LogWarning("carpart" + value.id + " can not be loaded");
                return false;
			}
			m_parts.Add(key,carPart);

            // If more than one part is a chassis, the last one in the loop sets the company, the
            // Acc and the model used.
            if (carPart.partType == PartTypeEnum.PART_CHASSIS)
            {
                chassisPart = carPart;
				m_company = carPart.company;
				m_accChasis = value;
			}         
            if (carPart.partType != PartTypeEnum.PART_BATTERY && carPart.partType != PartTypeEnum.PART_CHASSIS)
            {
                m_partCount++;
            }
        }
        // Without a chassis part no model is built, yet the method still returns true.
        if (chassisPart != null)
        {   
			LoadModel(chassisPart,__LoadChassisHandler);
        }

        return true;
    }
    
    /*加载底盘模型*/
	public void LoadModel(CarPart carPart,LoadDelegate callBackHandler)
	{
        Debug.Log("===================== LoadModel:" + carPart.id + ", assetid:" + carPart.partAsset + ", at:" + Time.realtimeSinceStartup);
		// Each load adds the CarPart's stats to the running sums that UninstallCarpart subtracts.
		// The handler is called right away, so the whole model tree is built inside this call.
		uint partAssetID = GetPartAssetId(carPart.partAsset);
		/*影响模型改装数据*/
		maxpower += carPart.maxPower;
		maxdura += carPart.maxEndure;
		acc += carPart.acceleration;
		burst += carPart.topSpeed;
		wsta += carPart.curveStability;
		zsta += carPart.linearStability;
		psta += carPart.slopeStability;
		mass += carPart.mass;
		greenpower += carPart.spendPower;
		greendura += carPart.hardWearing;
		maxcp += carPart.maxCP;
		spendcp += carPart.spendCP;
		callBackHandler.Invoke(carPart);
	}

	/* 底盘处理 */
    private void __LoadChassisHandler(CarPart cp)
    {				
		GameObject chassis = CarPartDB.InstantiatePart(cp.id,m_company);
		if(chassis != null)
		{
            // The chassis is made kinematic so physics does not move it while it is shown.
            chassis.rigidbody.isKinematic = true;
			FuckUtils.AddChild(m_holder,chassis);
			chassis.transform.localPosition = Vector3.zero;
			chassis.transform.localEulerAngles = Vector3.zero;
			m_Chassis = chassis;

        }
		else 
		{
			MainStart.Shutdown(true,true);
			return;
		}
        MonoBehaviour[] ms = m_Chassis.transform.GetComponentsInChildren<MonoBehaviour>();
        foreach (MonoBehaviour m in ms)
        {
            if (m == null)
            {
                continue;
            }
        }
        // Subtracts two for the chassis and the battery, which the loop below skips. Each
        // remaining part then lowers the counter once in its handler.
        loadedcount = m_parts.Count - 2;
        foreach(KeyValuePair<int,CarPart> kv in m_parts)
		{
            if (kv.Value.partType != PartTypeEnum.PART_CHASSIS && kv.Value.partType != PartTypeEnum.PART_BATTERY)
			{
                Acc acc = m_vehicle.accs[kv.Key];
                LoadModel(kv.Value, __LoadPartModelHandler);
            }
		}
        // AdjustPulleys runs only after every part has been placed, so pulleyPosition and the
        // glaive models it reads are complete.
        m_installAnimation = m_holder.transform.GetComponentInChildren<InstallCarAnime>();
        AdjustPulleys();
        m_bModelLoaded = true;
        Debug.Log("Vehicle Part Count:" + m_partCount);
    }
    /*加载部件模型*/
    public void __LoadPartModelHandler(CarPart carPart)
	{
		try
		{
            // The chassis must have a child named Parts; every part instance is parented under it.
            GameObject parentHolder = m_Chassis.transform.Find("Parts").gameObject;
            int pointType = carPart.partType;
            string pointName = CarPointDB.GetPointName(pointType);
            List<Transform> points = new List<Transform>();
            // Collects every transform in the chassis tree whose name contains the mount-point
            // name for this part type.
            GetPoints(m_Chassis.transform, pointName, points);

            // Pulleys (type 2) and batteries place one copy at every matching mount point; a pulley
            // also records each copy's point so AdjustPulleys can place it again.
            if (pointType == 2 || pointType == PartTypeEnum.PART_BATTERY)
            {
                if (pointType == 2)
                {
                    // Clearing here means pulleyPosition holds only the copies of the last pulley
                    // part loaded.
                    pulleyPosition.Clear();
                }
                m_all_parts.Add(carPart.id, new List<GameObject>());
                foreach (Transform point in points)
                {                   
                    // Points directly under a node named POINTS are skipped for pulleys; those are
                    // the glave attachment points that AdjustPulleys uses.
                    if (pointType == 2 && point.parent.name == "POINTS")
                    {
                        //龙头做一些特殊情况
                        continue;
                    }

                    GameObject modelasset = CarPartDB.InstantiatePart(carPart.id, m_company);
                    if (modelasset == null)
                    {
                        Debug.LogError("Model:" + carPart.name + " load error.");
                        MainStart.Shutdown(true, true);
                        return;
                    }
                    FuckUtils.AddChild(parentHolder, modelasset);
                    m_all_parts[carPart.id].Add(modelasset);
                    if (pointType == 2)
                    {
                        modelasset.name = "PulleyWheel";
                        SetPartPosition(modelasset, point, point.parent.Find("Wheel"));
                        pulleyPosition[modelasset] = point;
                    }
                    else
                    {
                        SetPartPosition(modelasset, point, parentHolder.transform);
                    }
                }
            }
            else if (pointType == PartTypeEnum.PART_WHEEL)
            {
                m_all_parts.Add(carPart.id, new List<GameObject>());
                foreach (Transform point in points)
                {
                    GameObject modelasset = CarPartDB.InstantiatePart(carPart.id, m_company);
                    if (modelasset == null)
                    {
                        Debug.LogError("Model:" + carPart.name + " load error.");
                        MainStart.Shutdown(true, true);
                        return;
                    }
                    modelasset.name = "CarWheel";
                    FuckUtils.AddChild(parentHolder, modelasset);

                    //==================轮子独立
                    m_all_parts[carPart.id].Add(modelasset);
                    SetPartPosition(modelasset, point, point.parent.Find("Wheel"));
                    // Wheels at points whose name contains R_ are turned half a turn about the up
                    // axis so they face outward on that side.
                    if (point.name.IndexOf("R_") != -1)
                    {
                        modelasset.transform.Rotate(Vector3.up, 180.0f);
                    }
                }
            }
            else if (pointType == PartTypeEnum.PART_SWING_ARM)
            {
                //舵角轴承
                List<Transform> bearings = new List<Transform>();
                // Finds every bearing point in the chassis. GetBearing takes them out one at a
                // time, so the left and right bearings get different points.
                GetPoints(m_Chassis.transform, "F_BEARING_P|B_BEARING_P", bearings);

                m_all_parts.Add(carPart.id, new List<GameObject>());
                foreach (Transform point in points)
                {
                    //轴承要单独实例化
                    GameObject modelasset = CarPartDB.InstantiatePart(carPart.id, m_company);
                    if (modelasset == null)
                    {
                        Debug.LogError("Model:" + carPart.name + " load error.");
                        MainStart.Shutdown(true, true);
                        return;
                    }
                    // The model must hold children named Bearing_L, Bearing_R and Shaft. These are
                    // taken out of the instance and then parented under the shaft, so destroying
                    // the shaft later also removes the bearings.
                    GameObject bearing_l = modelasset.transform.Find("Bearing_L").gameObject;
                    GameObject bearing_r = modelasset.transform.Find("Bearing_R").gameObject;
                    FuckUtils.AddChild(parentHolder, bearing_l);
                    FuckUtils.AddChild(parentHolder, bearing_r);
                    if (point.name.IndexOf("F_") != -1)
                    {
                        SetPartPosition(bearing_l, GetBearing("F_", bearings), parentHolder.transform);
                        SetPartPosition(bearing_r, GetBearing("F_", bearings), parentHolder.transform);
                    }
                    if (point.name.IndexOf("B_") != -1)
                    {
                        SetPartPosition(bearing_l, GetBearing("B_", bearings), parentHolder.transform);
                        SetPartPosition(bearing_r, GetBearing("B_", bearings), parentHolder.transform);
                    }
                    GameObject shaft = modelasset.transform.Find("Shaft").gameObject;
                    FuckUtils.AddChild(parentHolder, shaft);
                    m_all_parts[carPart.id].Add(shaft);
                    SetPartPosition(shaft, point, parentHolder.transform);
                    bearing_l.transform.parent = shaft.transform;
                    bearing_r.transform.parent = shaft.transform;
                    // Only the emptied shell instance is destroyed; the shaft and bearings were
                    // moved out of it before this.
                    GameObject.Destroy(modelasset);
                }
            }
            else
            {
                GameObject modelasset = CarPartDB.InstantiatePart(carPart.id, m_company);
                if (modelasset == null)
                {
                    Debug.LogError("Model:" + carPart.name + " load error.");
                    MainStart.Shutdown(true, true);
                    return;
                }
                FuckUtils.AddChild(parentHolder, modelasset);
                m_all_parts.Add(carPart.id, new List<GameObject> { modelasset });
                // Other part types place a single instance at the first matching point, so at
                // least one point must exist.
                SetPartPosition(modelasset, points[0], parentHolder.transform);
            }
		
            // Runs after each part so that the newly placed instances lose their colliders and
            // rigidbodies too.
            ClearCollider();
		}
		catch (UnityException)
		{
			// Only Unity exceptions are caught. The countdown below still runs for them, so one
			// failed part does not block the ready event.
			Debug.LogError("error carpart: "+carPart.name);
		}

        loadedcount--;
        //for load count
        if (loadedcount == 0)
        {
            // During a race, every car lowers the shared GameMatch count once its last part is
            // placed. The car that brings it to zero sends CAR_READY_OK.
            if (GameMatch.isRacing)
            {
                GameMatch.loadedCarCount--;
                if (GameMatch.loadedCarCount == 0)
                {
                    Messenger.DispatchEvent(GameMatch.CAR_READY_OK);
                    GameMatch.loadedCarCount = 0;
                }
            }
        }
	}

    /// <summary>
    /// Depth-first search that adds children before their parent. Each '|' alternative is tested as
    /// a substring, so a node that matches two alternatives is added twice.
    /// </summary>
    private void GetPoints(Transform holder, string pointName, List<Transform> points)
	{
		int l = holder.childCount;
		for (int i = 0; i < l; ++i)
		{
			Transform child = holder.GetChild(i);
			GetPoints(child, pointName, points);
		}

		string[] preNames = pointName.Split ('|');
		foreach(var v in preNames)
		{
			if(holder.name.IndexOf(v)!=-1)
			{
				points.Add(holder);
			}
		}
	}

    public void SetPartPosition(GameObject part, Transform point, Transform targetHolder)
	{
		// Parenting to the point's parent first lets its local position be copied in the point's
		// own space. Because setting Transform.parent keeps the world position, the part stays on
		// the point after it moves to targetHolder. Only its rotation is reset, relative to the
		// new parent.
		part.transform.parent = point.parent;
		part.transform.localPosition = point.localPosition;
		part.transform.parent = targetHolder;
		part.transform.localEulerAngles = Vector3.zero;
	}

	public uint GetPartAssetId(string partAsset)
	{
		uint partAssetID = 0;
		// With several entries, each is a company:id pair and the pair matching m_company wins;
		// the last match counts, and 0 is returned if none match. Example: 3:101|5:202 with
		// company 5 gives 202.
		if (partAsset.IndexOf ("|") != -1) {
			string[] assetArr = partAsset.Split ('|');
			foreach (string singleAsset in assetArr) {
				string[] assetNameValue = singleAsset.Split (':');
				if (assetNameValue [0] == this.m_company.ToString ()) {
					partAssetID = uint.Parse (assetNameValue [1]);
				}
			}
		} else {
			// A value without '|' is parsed as a whole number, and an empty string gives 0.
			partAssetID = ((partAsset == "") ? 0 : uint.Parse (partAsset));
		}
		return partAssetID;
	}

    private Transform GetBearing(string name, List<Transform> bearings)
    {
        Transform t = null;
        foreach (Transform b in bearings)
        {
            if (b.name.IndexOf(name) != -1)
            {
                t = b;
                break;
            }
        }
        // Removing the match means the next call with the same prefix returns a different bearing.
        // It returns null when none is left.
        if (t)
        {
            bearings.Remove(t);
        }
        return t;
    }
    
    /// <summary>
    /// Maps each placed pulley instance to its mount point. AdjustPulleys uses it to place them
    /// again, and UninstallCarpart removes entries for destroyed objects.
    /// </summary>
    public Dictionary<GameObject, Transform> pulleyPosition = new Dictionary<GameObject, Transform>();
    //调整龙头的位置
    private void GetPulleys(string tfName, List<Transform> tfs)
    {
        tfs.Clear();
        // The chassis must contain <tfName>/Wheel; every child of that node counts as one pulley
        // of that group.
        Transform tf = m_Chassis.transform.Find(tfName + "/Wheel");
        for (int i = 0; i < tf.childCount; i++)
        {
            tfs.Add(tf.GetChild(i));
        }
    }
    private void AdjustPulleys()
    {
        // Every pulley is first set back on its recorded mount point. The glaive pass below then
        // moves the grouped pulleys onto the glaive's own points.
        foreach (KeyValuePair<GameObject, Transform> kv in pulleyPosition)
        {
            SetPartPosition(kv.Key, kv.Value, kv.Value.parent.Find("Wheel"));
        }
        List<Transform> pulleyFL = new List<Transform>();
        List<Transform> pulleyFR = new List<Transform>();
        List<Transform> pulleyBL = new List<Transform>();
        List<Transform> pulleyBR = new List<Transform>();
        foreach (CarPart part in m_parts.Values)
        {
            if (part.partType == PartTypeEnum.PART_FRONT_GLAIVE || part.partType == PartTypeEnum.PART_REAR_GLAIVE)
            {
                Debug.Log("调整龙头 puellly:" + part.name);
                if (part.partType == PartTypeEnum.PART_FRONT_GLAIVE)
                {
                    GetPulleys("PulleyFL", pulleyFL);
                    GetPulleys("PulleyFR", pulleyFR);
                    if (pulleyFL.Count == 0 || pulleyFR.Count == 0)
                    {
                        continue;
                    }
                    foreach (GameObject kv in m_all_parts[part.id])
                    {
                        Transform points = kv.transform.Find("POINTS");
                        if (!points)
                        {
                            continue;
                        }
                        for (int i = 0; i < points.childCount; i++)
                        {
                            Transform point = points.GetChild(i);
                            // Glaive points whose name contains _L drive the left group and all
                            // others the right. Every pulley in a group goes to the same point, so
                            // if several points match, the last one wins.
                            if (point.name.IndexOf("_L") != -1)
                            {
                                foreach (Transform d in pulleyFL)
                                {
                                    SetPartPosition(d.gameObject, point, d.parent);
                                }
                            }
                            else
                            {
                                foreach (Transform d in pulleyFR)
                                {
                                    SetPartPosition(d.gameObject, point, d.parent);
                                }
                            }
                        }
                    }
                }
                else
                {
                    GetPulleys("PulleyBL", pulleyBL);
                    GetPulleys("PulleyBR", pulleyBR);
                    if (pulleyBL.Count == 0 || pulleyBR.Count == 0)
                    {
                        continue;
                    }
                    foreach (GameObject kv in m_all_parts[part.id])
                    {
                        Transform points = kv.transform.Find("POINTS");
                        if (!points)
                        {
                            continue;
                        }
                        for (int i = 0; i < points.childCount; i++)
                        {
                            Transform point = points.GetChild(i);
                            if (point.name.IndexOf("_L") != -1)
                            {
                                foreach (Transform d in pulleyBL)
                                {
                                    SetPartPosition(d.gameObject, point, d.parent);
                                }
                            }
                            else
                            {
                                foreach (Transform d in pulleyBR)
                                {
                                    SetPartPosition(d.gameObject, point, d.parent);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes colliders and rigidbodies from every placed part, leaving the chassis collider,
    /// ChassisCollider/Collider, as the only one switched on.
    /// </summary>
    public void ClearCollider()
    {
		SetPartCollider(false,true);
        GameObject tempCollider = m_Chassis.transform.Find("ChassisCollider").transform.Find("Collider").gameObject;
        tempCollider.SetActive(true);
    }

    /// <summary>
    /// With state false, colliders are disabled and, if del is set, destroyed, and rigidbodies are
    /// always destroyed. With state true, colliders are enabled and a kinematic rigidbody of mass
    /// 0.15 is added where one is missing.
    /// </summary>
    public void SetPartCollider(bool state,bool del = false)
    {
        foreach (List<GameObject> kv in m_all_parts.Values)
        {
            foreach (GameObject part in kv)
            {
                // Entries can be null after an object has been destroyed without being removed
                // from m_all_parts.
                if (part == null)
                {
                    continue;
                }              
                Collider collider = part.GetComponent<Collider>();
                if (collider)
                {
                    collider.enabled = state;
                    if (del && !state) { GameObject.DestroyImmediate(collider); }
                }
                Rigidbody rigidbody = part.GetComponent<Rigidbody>();
                if (!state)
                {
                    if (rigidbody)
                    { GameObject.DestroyImmediate(rigidbody); }
                }
                else
                {
                    if (!rigidbody)
                    {
                        Rigidbody rigid = part.AddComponent<Rigidbody>();
                        rigid.mass = 0.15f;
                        rigid.isKinematic = true;                 
                    }
                }
            }
        }
    }
    /*获取电池*/
    public CarPart GetBattery()
    {
        foreach (CarPart cp in m_parts.Values)
        {
            // This finds the first battery part in dictionary order.
            if (cp.partType == PartTypeEnum.PART_BATTERY)
            {
                return cp;
            }
        }
        return null;
    }


	/*记录改装操作*/
    public void AddOperation(int _aid,int _op)
    {
        // Adding the opposite of a pending step on the same acc cancels that step instead of
        // logging a new one. Example: install acc 7 (+1) then uninstall it (-1) leaves nothing to
        // send.
        bool bFound = false;
        int i = 0;
        foreach (Operation op in m_op_list)
        {
            if (op.m_aid == _aid && op.m_op == -_op)
            {
                bFound = true;
                break;
            }
            i++;
        }
        if (!bFound)
        {
            m_op_list.Add(new Operation(_aid, _op));
        }
        else
        {
            m_op_list.RemoveAt(i);
        }
    }
    /// <summary>
    /// Moves an Acc between this car and the user's spare pool and keeps the stats in step. Leaving
    /// the car subtracts its properties and joining adds them; the target dictionary must not
    /// already hold the key.
    /// </summary>
    public void ExchangeAcc(int aid, Vehicle v)
    {
        Vehicles vs = GameUser.Instance.GetVehicles;
        if(v.accs.ContainsKey(aid))
        {
            Acc acc = v.accs[aid];
            v.accs.Remove(aid);
            vs.accs.Add(aid,acc);
            RetriveProperty(acc,0);
        }
        else if (vs.accs.ContainsKey(aid))
        {
            Acc acc = vs.accs[aid];
            vs.accs.Remove(aid);
            v.accs.Add(aid,acc);
            RetriveProperty(acc);
        }
        else
        {
            Debug.LogError("exchange acc error: aid(" + aid);
        }
    }

    /*安装配件*/
    public void InstallCarPart(int aid, CarPart _part)
    {
        if (_part != null)
        {
            // The Acc has to move onto the car before the model loads, because the chassis handler
            // and later lookups expect m_parts and m_vehicle.accs to hold the same keys.
            ExchangeAcc(aid, m_vehicle);
            m_parts.Add(aid, _part);
            m_partCount++;
            LoadModel(_part, __LoadPartModelHandler);
            AddOperation(aid, 1);
        }
        // Pulleys are adjusted even when _part is null.
        AdjustPulleys();
        Debug.Log("Vehicle Part Count:" + m_partCount);
    }

    /*卸载汽车改装数据*/
    public void UninstallCarpart(int aid)
    {
        if (m_parts.ContainsKey(aid))
        {
            CarPart cp = m_parts[aid];
            // A part with no placed instances is left as it is: no stats, Acc or operation log are
            // changed.
            if (!m_all_parts.ContainsKey(cp.id))
            {
                return;
            }
            // Undoes the CarPart stats added by LoadModel; the Acc properties are taken off
            // separately by ExchangeAcc below.
            maxpower -= cp.maxPower;
            maxdura -= cp.maxEndure;
            acc -= cp.acceleration;
            burst -= cp.topSpeed;
            wsta -= cp.curveStability;
            zsta -= cp.linearStability;
            psta -= cp.slopeStability;
            mass -= cp.mass;
            greenpower -= cp.spendPower;
            greendura -= cp.hardWearing;
            maxcp -= cp.maxCP;
            spendcp -= cp.spendCP;
            List<GameObject> gos = m_all_parts[cp.id];
            foreach (GameObject go in gos)
            {
                pulleyPosition.Remove(go);
                GameObject.DestroyImmediate(go);
            }
            m_all_parts.Remove(cp.id);
            AddOperation(aid, -1);
            ExchangeAcc(aid, m_vehicle); //从 m_vehicle 换入到 m_vehicles
            m_parts.Remove(aid);
            m_partCount--;
            // Only a glaive decides where the pulleys sit, so removing any other part does not
            // need them moved again.
            if (cp.partType == PartTypeEnum.PART_FRONT_GLAIVE || cp.partType == PartTypeEnum.PART_REAR_GLAIVE)
            {
                AdjustPulleys();
            }
        }
    }

    /*替换模型属性数据后发送请求更新数据库数据*/
    public bool SendModification()
    {
        bool bSend = false;
        // Steps of +1 become adds and -1 become dels in one ModifyVehicle for this car. Any other
        // step value goes into a RequestDelAcc. Example: (7,+1) and (9,-1) send adds [7], dels [9]
        // and return true.
        if (m_op_list.Count > 0)
        {
            RequestDelAcc req = new RequestDelAcc();
            ModifyVehicle m = new ModifyVehicle();
            m.vid = m_aid;
            foreach (Operation op in m_op_list)
            {
                if (op.m_op == -1)
                {
                    m.dels.Add(op.m_aid);
                }
                else if (op.m_op == 1)
                {
                    m.adds.Add(op.m_aid);
                }
                else
                {
                    req.aids.Add(op.m_aid);
                }
            }
            // The log is cleared before sending, so the same steps are not sent twice.
            m_op_list.Clear();
            if (m.adds.Count > 0 || m.dels.Count > 0)
            {
                MainStart.manager.SendProtocol(m);
                bSend = true;
            }
            if (req.aids.Count > 0)
            {
                MainStart.manager.SendProtocol(req);
            }
        }
        // Returns true only when the ModifyVehicle request was sent; sending only the delete
        // request returns false.
        return bSend;
    }
}
