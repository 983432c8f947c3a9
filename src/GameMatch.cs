using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race on "3DRoot": its cars, the time spent racing and the results. The static part holds the
/// race state shared with the garage: the winner, the game type and the loading count.
/// </summary>
public class GameMatch : MonoBehaviour {
	public static string CAR_READY_OK = "car_ready_ok";
	public static Transform winCar;
	public static GameType gameType;
	public static bool isRacing;
	public static int loadedCarCount;

	public List<MatchCar> cars = new List<MatchCar>();
	public float spendTime;
	public RaceResult rm = new RaceResult();

	public IEnumerable<MatchCar> GetAllCars () {
		return cars;
	}

	void Awake () {
		isRacing = true;
	}

	void OnDestroy () {
		isRacing = false;
	}

	/// <summary>The clock runs while the race is on and no car is still loading.</summary>
	void Update () {
		if (isRacing && loadedCarCount == 0) {
			spendTime += Time.deltaTime;
		}
	}
}

/// <summary>A car in the race, its player and whether it is this player's car.</summary>
public class MatchCar {
	public Transform car;
	public RaceRecord record = new RaceRecord();
	public bool isMyCar;
}

public class RaceRecord {
	public string userName;
}

public class RaceResult {
	public List<UserTimeSpan> userTimeSpans = new List<UserTimeSpan>();
}

public class UserTimeSpan {
	public System.TimeSpan timeSpan;
	public string userName;
	public bool isMyCar;
}
