/*
 * Exercises race behaviour on generated geometry. Track lays n flat road segments named r1_0
 * onward end to end along z under 3DRoot, with GameMatch and RoadInfo attached. Car adds a car
 * with every race component and registers it in the match, and Drive places a car in the middle of
 * chosen segments, one frame each. Tests then follow lap counting, off-road correction, finishing
 * and stopping, control-mode driving and device switches through component fields, Messenger
 * events and the log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using gnet;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// The quad spans x from -w to w and z from 0 to l, so a segment of length len placed at i·len
	/// covers z from i·len to (i+1)·len.
	/// </summary>
	static Mesh Quad(float w, float l) => new Mesh { vertices = new[] { new Vector3(-w, 0, 0), new Vector3(w, 0, 0), new Vector3(-w, 0, l), new Vector3(w, 0, l) }, triangles = new[] { 0, 2, 1, 2, 3, 1 } };

	static RoadInfo Track(int n, float len)
	{
		for (int i = 0; i < n; i++)
		{
			GameObject r = Node("3DRoot/r1_" + i, typeof(MeshFilter), typeof(MeshCollider), typeof(RoadProperty));
			r.transform.position = new Vector3(0, 0, i * len);
			r.GetComponent<MeshFilter>().mesh = Quad(2, len);
		}
		Node("3DRoot", typeof(GameMatch));
		return Add<RoadInfo>("3DRoot");
	}

	static GameObject Car(string name, float x, bool mine)
	{
		GameObject car = Node("Cars/" + name, typeof(Rigidbody), typeof(RaceCar), typeof(CheckState), typeof(CountDistance), typeof(DeviceHelper), typeof(FinishHelper), typeof(DirectFixed), typeof(CarFormula));
		// The 2-long NormalPlane is what DirectFixed reads as carSize 2.
		Node(car, "NormalPlane", typeof(MeshFilter)).GetComponent<MeshFilter>().mesh = Quad(0.5f, 2);
		Node(car, "HitRay").transform.localPosition = new Vector3(0, 0.1f, 0);
		car.transform.position = new Vector3(x, 0.01f, 0.5f);
		GameObject.Find("3DRoot").GetComponent<GameMatch>().cars.Add(new MatchCar { car = car.transform, isMyCar = mine, record = { userName = name } });
		return car;
	}

	static void Drive(GameObject car, params int[] tracks)
	{
		foreach (int t in tracks)
		{
			// With segments of length 1, z = t + 0.5 is the centre of segment t.
			car.transform.position = new Vector3(0, 0.01f, t + 0.5f);
			Engine.Frame();
		}
	}

	[Fact]
	public void RoadTrackingCountsOneLapPerCrossingOfTheLine()
	{
		RoadInfo road = Track(24, 1);
		// Entering segment 0 at the start gives lap 1, and going back over the line (5, 0, 23, 0)
		// adds none. Only a full run through 2..23 and back to 0 gives lap 2, leaving prevRoad on
		// r1_23 and indices (0, 1).
		road.RoadCount = 3;
		GameObject car = Car("a", 0, true);
		DirectFixed df = car.GetComponent<DirectFixed>();
		List<int> laps = new List<int>();
		Messenger.AddEventListener<int, Transform>(FinishHelper.CompletedOneRoad, (n, t) => { if (t == car.transform) laps.Add(n); });
		Drive(car, 0);
		Assert.Equal(2f, df.carSize);
		Assert.Equal(new[] { 1 }, laps);
		Drive(car, 1, 2, 3, 4, 5, 0, 23, 0, 1);
		Assert.Equal(new[] { 1 }, laps);
		Assert.Same(road.transform.Find("r1_0"), df.prevRoad);
		Drive(car, Enumerable.Range(2, 22).ToArray());
		Drive(car, 0, 0);
		Assert.Equal(new[] { 1, 2 }, laps);
		Assert.Equal(new[] { 1, 1 }, df.completedRoads);
		Assert.Same(road.transform.Find("r1_23"), df.prevRoad);
		Assert.Equal((0, 1), (df.curTrackIndex, df.curRoadIndex));
	}

	[Fact]
	public void OffTheRoadTheCarTurnsTowardTheLastRoadUnlessItIsABridge()
	{
		RoadInfo road = Track(2, 1);
		GameObject car = Car("a", 0, true);
		Rigidbody body = car.GetComponent<Rigidbody>();
		body.mass = 2;
		Drive(car, 0, 1);
		// Placing the car at z 5, past both segments, leaves it off the road. It turns back to
		// about 9.95° from identity, downMu becomes 2.4 and vertical velocity drops by 0.012. Once
		// r1_0, the prevRoad after driving 0 then 1, is a bridge, the turning stops and the angle
		// stays.
		car.transform.rotation = Quaternion.Euler(new Vector3(0, 10, 0));
		car.transform.position = new Vector3(0, 0.01f, 5);
		float vy = body.velocity.y;
		Engine.Frame();
		Assert.Equal(9.95f, Quaternion.Angle(car.transform.rotation, Quaternion.identity), 3);
		Assert.Equal(2.4f, car.GetComponent<DirectFixed>().downMu);
		Assert.Equal(-0.012f, body.velocity.y - vy, 4);
		road.transform.Find("r1_0").GetComponent<RoadProperty>().type = RoadType.Bridge;
		Engine.Frame();
		Assert.Equal(9.95f, Quaternion.Angle(car.transform.rotation, Quaternion.identity), 3);
	}

	[Fact]
	public void FinishRecordsTimeThenSlowsToAStop()
	{
		// A single 40-long segment with RoadCount 0. The 149 frames run before the car is placed,
		// so the time recorded at the finish falls between 2.98 and 3.02 s.
		RoadInfo road = Track(1, 40);
		road.RoadCount = 0;
		GameMatch match = road.GetComponent<GameMatch>();
		Frames(149);
		GameObject a = Car("a", -1, true);
		GameUser.Instance.m_quest.dailys.Add(new Daily { tid = 7, type = 4, target = 1 });
		Rigidbody body = a.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, 13.5f);
		int over = 0, stopped = 0;
		Messenger.AddEventListener<Transform, int>(FinishHelper.OverGame, (t, n) => over++);
		Messenger.AddEventListener<Transform>(FinishHelper.StopCompleted, t => stopped += t == a.transform ? 1 : 0);
		// On its first frame the car finishes: it becomes winCar, HitRay moves to layer 8, one
		// time span is recorded and OverGame fires once. Notify 5004 gets 1, the type-4 daily
		// gains progress and CarFormula is disabled.
		Engine.Frame();
		Assert.Same(a.transform, GameMatch.winCar);
		Assert.Equal(8, a.transform.Find("HitRay").gameObject.layer);
		UserTimeSpan first = Assert.Single(match.rm.userTimeSpans);
		Assert.InRange(first.timeSpan.TotalMilliseconds, 2980, 3020);
		Assert.True(first.isMyCar && first.userName == "a" && over == 1);
		Assert.Equal(1, cmd.notify[5004]);
		Assert.Equal(1, GameUser.Instance.m_quest.dailys[0].progress);
		Assert.False(a.GetComponent<CarFormula>().enabled);
		// Two 0.06 s frames leave 90% of the speed. The slowing continues until the body turns
		// kinematic, then a few frames later velocity is zero, StopCompleted has fired once and
		// FinishHelper is disabled.
		Frames(2, 0.06f);
		Assert.Equal(13.5f * 0.9f, body.velocity.z, 3);
		PlayUntil(() => body.isKinematic);
		Frames(3);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.Equal(1, stopped);
		Assert.False(a.GetComponent<FinishHelper>().enabled);

		// A second car finishes later with its own record and a second OverGame, without taking
		// winCar.
		Car("b", 1, false);
		Engine.Frame();
		UserTimeSpan second = match.rm.userTimeSpans[1];
		Assert.True(second.timeSpan > first.timeSpan && !second.isMyCar && second.userName == "b" && over == 2);
		Assert.Same(a.transform, GameMatch.winCar);
	}

	[Fact]
	public void ControlModeDrivesWhileHeldAndSlowsOnStraightRoads()
	{
		RoadInfo road = Track(1, 40);
		// In Control mode, the car drives only while RightTurn is held, and middleLineFix aims at
		// the private v3, the point on x 0 at the car's z. On release, it stops and disables
		// RaceCar. On a plain road, a coasting speed of 2 drops to 1.312 over 10 frames, while a
		// bridge keeps it at 2.
		GameMatch.gameType = GameType.Control;
		GameObject car = Car("a", 0.3f, true), button = Node("UI Root/go", typeof(RightTurn));
		car.GetComponent<CarFormula>().acceleration = 10;
		Rigidbody body = car.GetComponent<Rigidbody>();
		RaceCar raceCar = car.GetComponent<RaceCar>();
		DirectFixed df = car.GetComponent<DirectFixed>();
		button.SendMessage("OnPress", true);
		Frames(10);
		Assert.True(raceCar.enabled && df.middleLineFix && body.velocity.z > 1.5f);
		Vector3 mid = (Vector3)typeof(DirectFixed).GetField("v3", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(df);
		Assert.True(mid == new Vector3(0, 0, df.point.z));
		button.SendMessage("OnPress", false);
		PlayUntil(() => !raceCar.enabled);
		Assert.True(body.velocity.z == 0 && !df.middleLineFix && !body.isKinematic);
		body.velocity = new Vector3(0, 0, 2);
		Frames(10);
		Assert.Equal(1.312f, body.velocity.z, 3);
		road.transform.Find("r1_0").GetComponent<RoadProperty>().type = RoadType.Bridge;
		body.velocity = new Vector3(0, 0, 2);
		Frames(10);
		Assert.Equal(2f, body.velocity.z);
	}

	[Fact]
	public void DeviceSwitchReportsSuccessOrFailureByRoadAndDistance()
	{
		Track(1, 40);
		GameObject car = Car("a", 0, true);
		// Creates a switch at x on the car's line with the given road index and auto flag; the
		// name includes all three, so each call gets its own node.
		DeviceSwitch Switch(float x, int roadIndex, bool auto = false)
		{
			DeviceSwitch s = Node("Devices/s" + x + roadIndex + auto, typeof(DeviceSwitch)).GetComponent<DeviceSwitch>();
			s.transform.position = new Vector3(x, 0.01f, 0.5f);
			s.roadIndex = roadIndex;
			s.auto = auto;
			return s;
		}
		// Only switches on road index 1 within reach count: near reports success and far failure.
		// The farthest switch, the one on road 2 and the auto one add nothing. After near is
		// destroyed and triggered is cleared, only far is recorded again.
		DeviceSwitch near = Switch(0.5f, 1), far = Switch(1.5f, 1);
		Switch(2.5f, 1);
		Switch(0.5f, 2);
		Switch(0.5f, 1, true);
		string log = Output(() => Frames(3));
		Assert.Single(Regex.Matches(log, "Successed"));
		Assert.Single(Regex.Matches(log, "Failed"));
		DeviceHelper helper = car.GetComponent<DeviceHelper>();
		Assert.Equal(new Dictionary<DeviceSwitch, bool> { [near] = true, [far] = false }, helper.triggered);
		Object.DestroyImmediate(near.gameObject);
		helper.triggered.Clear();
		Frames(1);
		Assert.Equal(new Dictionary<DeviceSwitch, bool> { [far] = false }, helper.triggered);
	}
}
