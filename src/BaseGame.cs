using UnityEngine;

/// <summary>
/// Base of the car's race scripts: on Start it takes the car's components, the track's RoadInfo and
/// the race from "3DRoot", then adds its listeners; ClearScript removes them and stops the script,
/// and destroying it removes them too.
/// </summary>
public class BaseGame : MonoBehaviour {
	protected DirectFixed directFixed;
	protected RaceCar raceCar;
	protected CheckState checkState;
	protected RoadInfo roadInfo;
	protected GameMatch gameMatch;
	protected bool myCar;

	protected virtual void Start () {
		directFixed = GetComponent<DirectFixed>();
		raceCar = GetComponent<RaceCar>();
		checkState = GetComponent<CheckState>();
		GameObject root = GameObject.Find("3DRoot");
		roadInfo = root.GetComponent<RoadInfo>();
		gameMatch = root.GetComponent<GameMatch>();
		foreach (MatchCar c in gameMatch.GetAllCars()) {
			if (c.car == transform) {
				myCar = c.isMyCar;
			}
		}
		InitListeners();
	}

	public virtual void Destroy () {
	}

	void OnDestroy () {
		Destroy();
	}

	protected virtual void InitListeners () {
	}

	protected void ClearScript () {
		Destroy();
		enabled = false;
	}
}
