/*
 * Adds up the distance the car travels each frame, starting from where the car is at Start.
 */
using UnityEngine;

public class CurrentRaceStats : MonoBehaviour {

	public Transform car;

	private Vector3 lastPosition;
	private float distance;

	void Start()
	{
		// car must be set before the first Update, or this throws.
		lastPosition = car.position;
	}

	void Update()
	{
		distance += Vector3.Distance(car.position, lastPosition);
		lastPosition = car.position;
	}

	public float Distance()
	{
		return distance;
	}
}
