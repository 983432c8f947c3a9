using System.Collections.Generic;
using gnet;
using UnityEngine;
using Xunit;

public class VehicleTests : GameTest
{
	/// <summary>
	/// Load writes accessory slots 1 to 6 of this vehicle; the later tests read those slots back to
	/// see charge and wear change.
	/// </summary>
	readonly Vehicle v = new Vehicle { id = 1, exp = 80, level = 1 };
	Transform ch;

	/// <summary>
	/// Builds an accessory from flat key/value pairs: A(101, 2, 3, 22, 30) sets property[2]=3 and
	/// property[22]=30.
	/// </summary>
	static Acc A(int id, params float[] kv)
	{
		Acc a = new Acc { id = id };
		for (int i = 0; i < kv.Length; i += 2) a.property[(int)kv[i]] = kv[i + 1];
		return a;
	}

	/// <summary>
	/// Transform.Find returns null for a missing path, so a wrong path makes this throw instead of
	/// comparing positions.
	/// </summary>
	static Vector3 P(Transform t, string path) => t.Find(path).position;

	// Placeholder models; car 5 with battery, wheel, chassis, front glaive, pulley and swing arm (in that key order).
	VehicleModel Load()
	{
		Node("VehicleSpot");
		GameObject c = Prefab("CarPart/1101");
		c.AddComponent<Rigidbody>();
		Node(c, "Parts");
		Node(c, "ChassisCollider/Collider").SetActive(false);
		Node(c, "Wheels/Wheel");
		// Each point gets local x equal to its index, so equal world positions show exactly which
		// point a part snapped to.
		string[] pts = { "PulleyFL/PULLEY_P", "PulleyFR/PULLEY_P", "PulleyBL/PULLEY_P", "PulleyBR/PULLEY_P", "Wheels/FL_WHEEL_P", "Wheels/FR_WHEEL_P",
			"F_ARM_P", "B_ARM_P", "F_BEARING_P_L", "F_BEARING_P_R", "B_BEARING_P_L", "B_BEARING_P_R", "F_GLAIVE_P", "B_GLAIVE_P" };
		for (int i = 0; i < pts.Length; i++)
		{
			Node(c, pts[i]).transform.localPosition = new Vector3(i, 1, 0);
			// For the four pulley paths this adds a sibling Wheel node; other paths pass through
			// unchanged.
			Node(c, pts[i].Replace("PULLEY_P", "Wheel"));
		}
		GameObject g = Prefab("CarPart/1105"), a = Prefab("CarPart/1104"), wh = Prefab("CarPart/1103");
		Node(g, "POINTS/PULLEY_P_L").transform.localPosition = new Vector3(0, 2, 1);
		Node(g, "POINTS/PULLEY_P_R").transform.localPosition = new Vector3(0, 2, -1);
		Node(a, "Bearing_L");
		Node(a, "Bearing_R");
		Node(a, "Shaft");
		Prefab("CarPart/1102");
		wh.AddComponent<Collider>();
		wh.AddComponent<Rigidbody>();
		// The two arrays are parallel, and slot i+1 gets ids[i]: slot 1 is 109 with
		// property[1]=20, slot 3 is 101 with property[2]=3, and so on.
		int[] ids = { 109, 103, 101, 105, 102, 104 };
		float[][] props = { new float[] { 1, 20 }, new float[] { 2, 10, 21, 20 }, new float[] { 2, 3, 22, 30, 100, 4 }, new float[0], new float[0], new float[] { 2, 4 } };
		for (int i = 0; i < ids.Length; i++) v.accs[i + 1] = A(ids[i], props[i]);
		VehicleModel m = new VehicleModel();
		Assert.True(m.InstallCar(5, v, 1, true));
		ch = m.m_Chassis.transform;
		return m;
	}

	[Fact]
	public void InstallCarPlacesHolderChassisAndPartModelsAndSumsStats()
	{
		GameMatch match = Add<GameMatch>("3DRoot");
		GameMatch.loadedCarCount = 1;
		int ready = 0;
		Messenger.AddEventListener(GameMatch.CAR_READY_OK, () => ready++);
		Engine.Frame();
		VehicleModel m = Load();
		// Before Load the frame leaves spendTime at 0; after Load one frame adds 0.02.
		Assert.Equal(0f, match.spendTime);
		Engine.Frame();
		Assert.Equal(0.02f, match.spendTime);

		Transform h = Node("VehicleSpot").transform.Find("Car_5");
		Assert.Equal("(-2.0, 0.0, 0.0) (-0.6, 0.0, 0.8) (0.9, 0.9, 0.9)", $"{h.localPosition} {h.TransformDirection(Vector3.forward)} {h.localScale}");
		Assert.Equal("Thunder 1 80 3.5 6 20 17 12 6 4", $"{m.m_name} {m.m_grade} {m.m_exp} {m.burst} {m.acc} {m.power} {m.dura} {m.wsta} {m.m_parts.Count} {m.m_partCount}");
		Assert.True(ch.parent == h && ch.gameObject.rigidbody.isKinematic && ch.Find("ChassisCollider/Collider").gameObject.activeSelf);

		Transform w = ch.Find("Wheels/Wheel");
		// A rounded quaternion y of 1 means a 180 degree turn about Y, so the second wheel faces
		// the opposite way.
		Assert.Equal("CarWheel 0 CarWheel 1", $"{w.GetChild(0).name} {Mathf.RoundToInt(w.GetChild(0).localRotation.y)} {w.GetChild(1).name} {Mathf.RoundToInt(w.GetChild(1).localRotation.y)}");
		Assert.True(w.GetChild(0).GetComponent<Collider>() == null && w.GetChild(0).GetComponent<Rigidbody>() == null);

		List<GameObject> shafts = m.m_all_parts[104];
		Assert.True(shafts[0].transform.position == P(ch, "F_ARM_P") && shafts[1].transform.position == P(ch, "B_ARM_P"));
		Assert.True(P(shafts[0].transform, "Bearing_L") == P(ch, "F_BEARING_P_L") && P(shafts[1].transform, "Bearing_R") == P(ch, "B_BEARING_P_R"));

		Transform glaive = m.m_all_parts[105][0].transform;
		Assert.True(glaive.parent == ch.Find("Parts") && glaive.position == P(ch, "F_GLAIVE_P"));
		Assert.Equal(4, m.m_all_parts[102].Count);
		Transform fl = ch.Find("PulleyFL/Wheel").GetChild(0), bl = ch.Find("PulleyBL/Wheel").GetChild(0);
		Assert.True(fl.name == "PulleyWheel" && fl.position == P(glaive, "POINTS/PULLEY_P_L") && P(ch, "PulleyFR/Wheel/PulleyWheel") == P(glaive, "POINTS/PULLEY_P_R"));
		Assert.True(bl.position == P(ch, "PulleyBL/PULLEY_P"));
		// A finished install drops loadedCarCount from 1 to 0 and raises CAR_READY_OK exactly
		// once.
		Assert.True(m.ModelLoaded && GameMatch.loadedCarCount == 0 && ready == 1);

		VehicleModel bad = new VehicleModel();
		Vehicle bv = new Vehicle { id = 1 };
		bv.accs[1] = A(999);
		// An unknown part id gives a warning and leaves ModelLoaded false.
		Assert.Contains("Warning: carpart999 can not be loaded", Output(() => bad.InstallCar(6, bv, 0, true)));
		Assert.False(bad.ModelLoaded);
	}

	[Fact]
	public void DecPowerAndDecDuraSpendBatteryChargeAndPartWearLowestIdFirst()
	{
		VehicleModel m = Load();
		m.power = 40;
		m.DecPower(30);
		// With power 40, DecPower(30) takes the battery charge (slot 1 property[1]) from 20 to 0
		// and leaves power at 10; the next call stops power at 0.
		Assert.Equal("0 10", $"{v.accs[1].property[1]} {m.power}");
		m.DecPower(30);
		Assert.Equal(0, m.power);

		m.DecDura(5);
		// DecDura(5) wears part 101 from 3 to 0, then takes the remaining 2 from part 103 (10 to
		// 8); part 104 keeps 4, and dura goes from 17 to 12.
		Assert.Equal("0 8 4 12", $"{v.accs[3].property[2]} {v.accs[2].property[2]} {v.accs[6].property[2]} {m.dura}");
	}

	[Fact]
	public void UpExpRaisesUserCarLevelGrantsCpAndStopsAtTopLevel()
	{
		GameUser u = GameUser.Instance;
		u.m_vehicles.cars[5] = v;
		VehicleModel m = new VehicleModel { m_aid = 5, m_vehicle = v };
		m.upExp(50);
		// From level 1 with exp 80, adding 50 gives level 2 and exp 30, grants 5 cp and records 50
		// as the last gain.
		Assert.Equal("2 30 5 50", $"{v.level} {v.exp} {u.upCp} {u.lastUpExp}");
		v.level = 3;
		m.upExp(10);
		// At level 3 the gain is not kept, and no cp is granted.
		Assert.Equal("3 0 5", $"{v.level} {v.exp} {u.upCp}");
	}

	[Fact]
	public void InstallAndUninstallPartsRecordOperationsAndSendModification()
	{
		StartGame();
		VehicleModel m = Load();
		Vehicles vs = GameUser.Instance.GetVehicles;
		vs.accs[8] = A(106);
		Transform bl = ch.Find("PulleyBL/Wheel").GetChild(0);

		m.InstallCarPart(8, CarPartDB.GetPart(106));
		Transform rear = m.m_all_parts[106][0].transform;
		// Installing slot 8 moves the accessory from the user's spare list onto the car, raises
		// wsta from 12 to 14 and records an op of type 1.
		Assert.True(v.accs.ContainsKey(8) && !vs.accs.ContainsKey(8) && m.wsta == 14 && m.m_op_list[0].m_op == 1);
		Assert.True(rear.position == P(ch, "B_GLAIVE_P") && bl.position == P(rear, "POINTS/PULLEY_P_L"));

		m.UninstallCarpart(8);
		Assert.True(vs.accs.ContainsKey(8) && !v.accs.ContainsKey(8) && m.wsta == 12 && !m.m_all_parts.ContainsKey(106));
		// Uninstalling the same slot undoes all of this, including the pulley's position and the
		// op record.
		Assert.True(bl.position == P(ch, "PulleyBL/PULLEY_P") && m.m_op_list.Count == 0);

		m.UninstallCarpart(5);
		m.InstallCarPart(8, CarPartDB.GetPart(106));
		m.UninstallCarpart(2);
		m.AddOperation(1, 2);
		Assert.True(vs.accs.ContainsKey(2) && ch.Find("Wheels/Wheel").childCount == 0 && ch.Find("PulleyBL/Wheel").childCount == 0 && m.m_partCount == 3);
		Assert.True(m.SendModification());
		ModifyVehicle mv = server.WaitFor<ModifyVehicle>();
		// The sent message lists slot 8 as added and slots 5 and 2 as removed; the manual
		// AddOperation(1, 2) instead makes a separate RequestDelAcc for id 1.
		Assert.Equal("5 8 5,2", $"{mv.vid} {string.Join(",", mv.adds)} {string.Join(",", mv.dels)}");
		Assert.Equal(new List<int> { 1 }, server.WaitFor<RequestDelAcc>().aids);
		// Sending empties the op list, so a second send has nothing to send and returns false.
		Assert.True(m.m_op_list.Count == 0 && !m.SendModification());
	}

	[Fact]
	public void PartAssetIdPerCompanyAndBatteryPart()
	{
		VehicleModel m = new VehicleModel { m_company = 2 };
		// The id is picked from "company:id|..." entries by m_company; an empty string gives 0 and
		// a bare number is returned as is.
		Assert.Equal("7 0 12", $"{m.GetPartAssetId("1:5|2:7")} {m.GetPartAssetId("")} {m.GetPartAssetId("12")}");
		m.m_company = 3;
		Assert.Equal(0u, m.GetPartAssetId("1:5|2:7"));
		Assert.Equal(109, Load().GetBattery().id);
	}
}
