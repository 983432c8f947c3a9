using System;
using UnityEngine;

/// <summary>
/// The shop's clock and the seconds left until the next free normal and all-egg draws, counted
/// down every frame while this script runs.
/// </summary>
public class TimeCount : MonoBehaviour {
	public static DateTime dt = DateTime.Now;
	public static float egg_nor_remain;
	public static float egg_all_remain;

	void Update () {
		dt = dt.AddSeconds(Time.deltaTime);
		egg_nor_remain = Math.Max(0f, egg_nor_remain - Time.deltaTime);
		egg_all_remain = Math.Max(0f, egg_all_remain - Time.deltaTime);
	}
}
