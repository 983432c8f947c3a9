using UnityEngine;

/// <summary>
/// The car's driving control: each physics step it gives RaceCar its acceleration, in Control mode
/// only while RightTurn is held down. FinishHelper switches it off at the finish.
/// </summary>
public class CarFormula : MonoBehaviour {
	public float acceleration;

	void FixedUpdate () {
		GetComponent<RaceCar>().a = GameMatch.gameType != GameType.Control || RightTurn.down ? acceleration : 0;
	}
}
