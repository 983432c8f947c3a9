using UnityEngine;

/// <summary>Marks the install animation that a car holder may contain (VehicleModel keeps it).</summary>
public class InstallCarAnime : MonoBehaviour {
}
