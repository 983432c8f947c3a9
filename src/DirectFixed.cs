/*
 * Keeps a car aligned to the road mesh beneath it and counts completed laps. Each FixedUpdate runs
 * the state and distance checks, then casts a short ray down from the HitRay child if the car is
 * not kinematic. A hit on a road known to RoadInfo updates the current and previous roads and
 * sends the hit triangle to DirectUpdate, which orders its vertices and lets UpdateObjInfo
 * recompute the normal and target rotation when the triangle changes. With no hit, XFixed may turn
 * the car toward that stored rotation. FixedUpdate then watches track pieces for a jump from a
 * road's end to its start and reports each lap once, gated by check_complete.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class DirectFixed : MonoBehaviour {
    public bool airFix = true;
	public RoadInfo roadInfo;

	public float carSize;
	Transform car;
	/// <summary>
	/// True when the hit triangle differs from the one cached in triangleModel. UpdateObjInfo
	/// recomputes the normal and rotation only then.
	/// </summary>
	private bool newCount = true;
	/// <summary>
	/// Rounded 447.04 / topSpeedSecond; a topSpeedSecond of 44.704 gives 10.
	/// </summary>
	int length;
	public bool mainFix;
	private bool needXVal = true;
	public float mfMu = 1f;
	Vector3 v3 = new Vector3();
	public bool middleLineFix;

    TriangleModel triangleModel;
    Vector3 normal;
    /// <summary>
    /// The target orientation from the latest triangle: it faces along the triangle's a-to-c edge
    /// and uses the surface normal as up.
    /// </summary>
    private Quaternion rotation;
    private Transform normalAngle;
    bool fixedBool = true;

    LerpModel lm;
    public float lerp;

    public RaycastHit hit;
    
    public Transform curRoad;
    public Transform prevRoad;
    public Transform resetRoad;
    public int curTriangleIndex;


    public int curTrackIndex;
    public int curRoadIndex;

    Vector3 tmpEu = Vector3.zero;
    float ttc = 0;
    public Vector3 point;
    CheckType curCheckType;

    public List<MeshCollider> extend_Collider;
    Vector3 targetEu = Vector3.zero;

    public List<int> completedRoads = new List<int>();

    public int completedRoad = 0;
    /// <summary>
    /// Allows one lap count at a time. CompletedCheck clears it, and FixedUpdate sets it again only
    /// once the car is more than 10 pieces from both ends of a road.
    /// </summary>
    private bool check_complete = true;
    Vector3 carDirection = Vector3.zero;

    public float downMu = 0;
    Vector3 tmpVelocity = Vector3.zero;
    float downMuRate = 2f;
    bool xz;
    float tc;
    public float rayDistance = 0.3f;

	void Start () {
		// Requires a scene object named 3DRoot that has a RoadInfo; otherwise Start throws.
		roadInfo = GameObject.Find ("3DRoot").GetComponent<RoadInfo> ();
		
		car = transform;
        lm = new LerpModel();

        curRoad = null;
		Mesh m = car.FindChild("NormalPlane").GetComponent<MeshFilter> ().mesh;
		// carSize is the world distance between vertices 0 and 2 of the NormalPlane child's mesh.
		Vector3 v1 = car.FindChild("NormalPlane").TransformPoint (m.vertices [2]) - car.FindChild("NormalPlane").TransformPoint (m.vertices [0]);

		carSize = v1.magnitude;

		length = Mathf.RoundToInt(447.04f/car.GetComponent<RaceCar>().topSpeedSecond);
	}

    public float angleMu = 1f;
    /// <summary>
    /// 进行强制修正
    /// </summary>
    public void DirectUpdate(Transform tf, RoadDirection dir, bool flag)
    {
        Mesh m = tf.GetComponent<MeshFilter>() == null ? null : tf.GetComponent<MeshFilter>().mesh;
        if (!m)
            return;

        int[] triangles = m.triangles;
        int min = 0, mid = min, max = min;
        int x = min, y = min, z = min;

        /* 取出三角形的顶点 */
        x = triangles[hit.triangleIndex * 3 + 0];
        y = triangles[hit.triangleIndex * 3 + 1];
        z = triangles[hit.triangleIndex * 3 + 2];
        /* END */
        /* 
         * 1. 判断当前射线命中的三角面和上一个命中的是不是同一个
         * 2. 如果是不同的三角面，则需要计算延展性
         * END 
         */
        if (triangleModel == null)
        {
            triangleModel = new TriangleModel();
        }
        // Roads are compared by name, so a different road with the same name keeps the cached
        // triangle.
        if (triangleModel.tf == null || triangleModel.tf.name != tf.name)
        {
            triangleModel.tf = tf;
            triangleModel.a = triangleModel.b = triangleModel.c = -1;
        }
        if (triangleModel.a != x || triangleModel.b != y || triangleModel.c != z)
        {
            triangleModel.a = x;
            triangleModel.b = y;
            triangleModel.c = z;
            newCount = true;
        }
        else
        {
            newCount = false;
        }
        /* END */
        /* 找到中间的值 */
        if (Mathf.Abs(x - y) == 2)
        {
            mid = z;
            if (x < y)
            {
                min = x;
                max = y;
            }
            else
            {
                min = y;
                max = x;
            }
        }
        else if (Mathf.Abs(x - z) == 2)
        {
            mid = y;
            if (x < z)
            {
                min = x;
                max = z;
            }
            else
            {
                min = z;
                max = x;
            }
        }
        else if (Mathf.Abs(y - z) == 2)
        {
            mid = x;
            if (y < z)
            {
                min = y;
                max = z;
            }
            else
            {
                min = z;
                max = y;
            }
        }
        /* END */
        // On a reversed road, swapping min and max flips the forward edge, so the look rotation
        // faces the other way.
        if (flag && dir == RoadDirection.Reverse)
        {
            int tmp = max;
            max = min;
            min = tmp;
        }
        /* 更新坐标值 */
        if (mainFix)
        {
                UpdateObjInfo(tf, m, min, mid, max);
        }
        /* END */
    }


    private void UpdateObjInfo(Transform tf, Mesh m, int a, int b, int c)
    {
        /* 当前道路和三角形顶点都不变的话，不进行更新 */
        if (middleLineFix && completedRoad <= roadInfo.RoadCount && !GetComponent<Rigidbody>().isKinematic)
        {
            /* 计算插值 */
            Vector4 o = new Vector4();
            CountRateInTheRoad(tf, m, hit.point, a, b, c, ref o, ref v3);
            /* END */

            //根据速度，设置插值的比倍
            lerp = 0.004f * GetComponent<RaceCar>().topSpeedSecond / 13.5f;

            lerp = (float)System.Math.Round(lerp, 6);
            //插值的过程
            Vector3 change = Vector3.Lerp(car.position, new Vector3(v3.x, v3.y + 0.15f, v3.z), lerp * mfMu);
        }

        /* 计算当前小车法线 */
        Vector3 v1 = new Vector3();
        Vector3 v2 = new Vector3();
        if (newCount)
        {
            v1 = tf.TransformPoint(m.vertices[c]) - tf.TransformPoint(m.vertices[a]);
            v2 = tf.TransformPoint(m.vertices[b]) - tf.TransformPoint(m.vertices[a]);
            normal = (Vector3.Cross(v1, v2)).normalized;


            // The normal is checked in the road's local space. Each axis whose rounded component
            // is negative flips it once, judged on the unflipped value, so two negative axes
            // cancel out. For local (0.1, -0.9, 0.2), only y rounds to -1, so the normal flips
            // once.
            Vector3 tmp = tf.InverseTransformDirection(normal);

            if (Mathf.Round(tmp.x) != 0 && Mathf.Round(tmp.x) < 0)
            {
                normal *= -1;
            }
            if (Mathf.Round(tmp.y) != 0 && Mathf.Round(tmp.y) < 0)
            {
                normal *= -1;
            }
            if (Mathf.Round(tmp.z) != 0 && Mathf.Round(tmp.z) < 0)
            {
                normal *= -1;
            }

            
        }

        /* 计算所在道路的方向 */
        Vector3 f1 = new Vector3();
        if (newCount)
        {
            // Forward runs from a to c, which are the min and max indices that DirectUpdate passed
            // in.
            f1 = tf.TransformPoint(m.vertices[c]) - tf.TransformPoint(m.vertices[a]);
            rotation = new Quaternion();
            rotation.SetLookRotation(f1, normal);
        }
        /* END */
    }


    /// <summary>
    /// Gives the same look rotation as UpdateObjInfo, but it is computed on every call regardless
    /// of newCount, and it overwrites the shared normal field.
    /// </summary>
    public Quaternion GetTargetTriangleQuaternion(Transform tf, Mesh m, int a, int b, int c)
    {
        Vector3 v1 = new Vector3();
        Vector3 v2 = new Vector3();
        v1 = tf.TransformPoint(m.vertices[c]) - tf.TransformPoint(m.vertices[a]);
        v2 = tf.TransformPoint(m.vertices[b]) - tf.TransformPoint(m.vertices[a]);
        normal = (Vector3.Cross(v1, v2)).normalized;
        
        Vector3 tmp = tf.InverseTransformDirection(normal);

        if (Mathf.Round(tmp.x) != 0 && Mathf.Round(tmp.x) < 0)
        {
            normal *= -1;
        }
        if (Mathf.Round(tmp.y) != 0 && Mathf.Round(tmp.y) < 0)
        {
            normal *= -1;
        }
        if (Mathf.Round(tmp.z) != 0 && Mathf.Round(tmp.z) < 0)
        {
            normal *= -1;
        }

        /* 计算所在道路的方向 */
        Vector3 f1 = new Vector3();
        f1 = tf.TransformPoint(m.vertices[c]) - tf.TransformPoint(m.vertices[a]);
        Quaternion result = new Quaternion();
        result.SetLookRotation(f1, normal);
        return result;
    }

    /// <summary>
    /// Estimates how long a rotation takes by stepping from toward to by standardAngle degrees at a
    /// time and adding one unscaled frame time per step. A 1° gap at 0.05° per step takes 20 steps.
    /// </summary>
    void getStandardPar(Quaternion from, Quaternion to, ref LerpModel lm)
    {
        lm.standardTime = 0;
        while (Quaternion.Angle(from, to) != 0)
        {
            from = Quaternion.RotateTowards(from, to, lm.standardAngle);
            lm.standardTime += Time.deltaTime / Time.timeScale;
        }
    }

    /// <summary>
    /// 中线坐标
    /// </summary>
    public Vector3[] GetTriangleMiddleLine(Transform tf, Mesh m, int a, int b, int c)
    {
        Vector3 v1;
        Vector3 v2 = m.vertices[a] - m.vertices[b];
        v1 = v2 / 2.0f;

        /* 中线坐标 */
        v1 = tf.TransformPoint(v1 + m.vertices[b]);

        Vector3 v5 = m.vertices[c] - m.vertices[b];
        v5 = v5 / 2.0f;
        v5 = tf.TransformPoint(v5 + m.vertices[b]);

        Vector3 v7 = v5 - v1;

        return new Vector3[] { v1, v7 };
    }


    private void HitPoint()
    {
        Transform rayTf = car.FindChild("HitRay");
        Vector3 dir = Vector3.zero;
        // The Auto check type casts straight down in world space. Other types cast along HitRay's
        // own down axis, so the ray follows the car's tilt.
        if (curCheckType==CheckType.Auto)
        {
            dir = -Vector3.up;
        }
        else
        {
            dir = rayTf.TransformDirection(-Vector3.up);
        }
        int layer = LayerMask.NameToLayer("Default");
        LayerMask mask = 1 << layer;
        if (Physics.Raycast(rayTf.position, dir, out hit, rayDistance, mask.value))
        {
            Transform t = hit.transform;
            point = hit.point;

            if (roadInfo.info.ContainsKey(t))
            {
                curTrackIndex = roadInfo.GetTrackIndex(t);
                curRoadIndex = roadInfo.GetRoadIndex(t);
            }
          
            if (t != null)
            {
                // Runs only while CheckState is enabled and the previous road is known. Hitting a
                // different object stores the old road as prevRoad; staying on the same one stores
                // it as resetRoad.
                if (curRoad != null && roadInfo.info.ContainsKey(curRoad) && GetComponent<CheckState>().abled)
                {
                    RoadCheckType roadType = hit.transform.GetComponent<RoadCheckType>();
                    // A hit object with no RoadCheckType switches the ray to Auto.
                    if (roadType == null)
                    {
                        curCheckType = CheckType.Auto;
                    }
                    else
                    {
                        if (roadType.type != curCheckType)
                        {
                            curCheckType = roadType.type;
                        }
                    }
                    if (hit.transform != curRoad)
                    {
                        prevRoad = curRoad;
                    }
                    else
                    {
                        resetRoad = curRoad;
                    }
                }
                curRoad = hit.transform;
                // Alignment runs only for known roads and non-kinematic cars. curRoad, set just
                // above, accepts any hit object.
                if (roadInfo.info.ContainsKey(t) && !this.GetComponent<Rigidbody>().isKinematic)
                {
                    mainFix = true;
                    
                    curTriangleIndex = hit.triangleIndex;
                    DirectUpdate(hit.transform, roadInfo.info[t].roadDirection, fixedBool);
                    tmpEu = Vector3.zero;
                    ttc = 0;
                }
            }
            else
            {
                if (curRoad != null && roadInfo.info.ContainsKey(curRoad) && GetComponent<CheckState>().abled)
                {
                    resetRoad = curRoad;
                }
            }
        }
        else
        {
            if (curRoad != null && roadInfo.info.ContainsKey(curRoad) && GetComponent<CheckState>().abled)
            {
                resetRoad = curRoad;
            }
            curRoad = null;

            if (airFix)
            {
                //空中拯救需要继续执行
                if (prevRoad != null && prevRoad.GetComponent<RoadProperty>().type != RoadType.Bridge)
                {
                    XFixed();
                }
            }
        }
    }

	void FixedUpdate () {
        
        // These updates run before the raycast, even while the rigidbody is kinematic.
        GetComponent<CheckState>().Check();
        GetComponent<CountDistance>().UpdateCalculate();
        if (!GetComponent<Rigidbody>().isKinematic)
		{
            HitPoint();
            if (airFix)
            {
                // A mass of 1000 gives a downMu of 1200, which is applied as a force of 600 along
                // the car's local down.
                downMu = (float)Math.Round(1.2f * car.GetComponent<Rigidbody>().mass, 4);
                car.GetComponent<Rigidbody>().AddRelativeForce(-Vector3.up * downMu / downMuRate);
            }
		}
		else
		{
			curRoad = null;
		}

        // Lap detection only considers hits on known roads at track pieces 0 to 5.
        if (hit.transform != null && roadInfo.info.ContainsKey(hit.transform) && roadInfo.info[hit.transform].trackIndex >= 0 && roadInfo.info[hit.transform].trackIndex <= 5)
        {
            if (prevRoad != null)
            {
                curRoad = hit.transform;
                int curTrack = roadInfo.GetTrackIndex(curRoad);
                int prevTrack = roadInfo.GetTrackIndex(prevRoad);
                int prevRoadIndex = roadInfo.GetRoadIndex(prevRoad);
                // A lap ends on a backward jump of more than 5 pieces from above the previous
                // road's count minus 10. With 120 pieces, a jump from 115 to 2 counts.
                // singleTrackCount is indexed by road number minus 1.
                if (curTrack < prevTrack && Mathf.Abs(curTrack - prevTrack) > 5 && prevTrack > RoadInfo.singleTrackCount[prevRoadIndex - 1] - 10)
                {
                    // Reads one character after the "r", so "r12" gives 1.
                    int curRoadIndex = Convert.ToInt32(hit.transform.name.Substring("r".Length, 1));
                    CheckCompleted(curRoadIndex);
                }
            }
            else
            {
                // With no prevRoad yet, any start piece counts at once, still limited by
                // check_complete.
                int curRoadIndex = Convert.ToInt32(hit.transform.name.Substring("r".Length, 1));
                CheckCompleted(curRoadIndex);
            }
           
        }

        // ResetCar.reseted is static, so whichever car reads it first clears it.
        if (hit.transform != null && roadInfo.info.ContainsKey(hit.transform) && GetComponent<CheckState>().abled && ResetCar.reseted)
        {
            prevRoad = hit.transform;
            ResetCar.reseted = false;
        }
        if (hit.transform != null && roadInfo.info.ContainsKey(hit.transform) && !check_complete)
        {
            int trackIndex = roadInfo.GetTrackIndex(hit.transform);
            int roadIndex = roadInfo.GetRoadIndex(hit.transform);
            // Re-arming needs a piece strictly between 10 and the road's count minus 10.
            if (trackIndex > 10 && trackIndex < RoadInfo.singleTrackCount[roadIndex - 1] - 10)
            {
                Debug.Log("Recheck : < " + transform.parent.name + " >");
                check_complete = true;
            }
        }
    }

    public void CheckCompleted(int _curRoadIndex)
    {
        CompletedCheck(_curRoadIndex);
    }

    private void CompletedCheck(int roadIndex)
    {
        if (check_complete == false)
            return;
        // Cleared before the dispatch, so further calls in the same crossing add nothing.
        check_complete = false;
        
        completedRoad++;
        completedRoads.Add(roadIndex);
        Debug.Log("Complete Round : " + roadIndex);
        Messenger.DispatchEvent<int, Transform>(FinishHelper.CompletedOneRoad, completedRoad, transform);
    }
    /// <summary>
    /// Accepts a road only if it follows the last recorded one in the cycle 1, 2, 3, 4, 1, so after
    /// 4 only road 1 counts. An empty completedRoads makes the index -1 and throws.
    /// </summary>
    private void CountCompleted(int roadIndex)
    {
        int value = completedRoads[completedRoads.Count - 1] + 1;
        if (value > 4)
        {
            value = 1;
        }
        if (roadIndex == value)
        {
            completedRoad++;
            completedRoads.Add(roadIndex);
            Debug.Log("Complete Round : " + roadIndex);
            Messenger.DispatchEvent<int, Transform>(FinishHelper.CompletedOneRoad, completedRoad, transform);
        }
    }
	void XFixed()
    {
        // tc grows on every call, even when mainFix is false.
        tc += Time.deltaTime;
		if(mainFix == false)
			return;
		if (!GetComponent<Rigidbody>().isKinematic && mainFix == true && prevRoad != null && roadInfo.info.ContainsKey(prevRoad))
		{
            SetRotateByMu(angleMu);
        }
	}
    void SetRotateByMu(float mu)
    {
        Quaternion quat;
        // Turns at most standardAngle degrees per call. A result that prints as all NaN is
        // dropped, and the car keeps its rotation.
        quat = Quaternion.RotateTowards(car.rotation, rotation, lm.standardAngle);
        if (quat.ToString() != "(NaN, NaN, NaN, NaN)")
        {
            car.rotation = quat;
        }
    }
}

/// <summary>
/// standardAngle is the per-step limit in degrees used by SetRotateByMu and getStandardPar.
/// standardTime holds getStandardPar's estimate.
/// </summary>
public class LerpModel{
    public float standardTime;
    public float standardAngle = 0.05f;

    public float targetTime = -9999;
    public float targetAngle = -9999;
}
