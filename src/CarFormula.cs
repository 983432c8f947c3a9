using UnityEngine;

/// <summary>The car's driving control; FinishHelper switches it off at the finish.</summary>
public class CarFormula : MonoBehaviour {
}
