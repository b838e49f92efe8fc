/*
 * One waypoint of a track, a trigger across the road. A car that enters it, through its own
 * collider or a child's, is given this waypoint and its index, counted from 0 in track order
 * (the waypoint's place among its siblings).
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	private void OnTriggerEnter(Collider other) {
		Transform car = other.transform;
		if (!car.GetComponent<AIControll>() && !car.GetComponent<playerSetupControlls>() && car.parent) {
			car = car.parent;
		}

		if (car.GetComponent<AIControll>()) {
			car.GetComponent<AIControll>().SetWaypoints(gameObject, transform.GetSiblingIndex());
		}

		if (car.GetComponent<playerSetupControlls>()) {
			car.GetComponent<playerSetupControlls>().SetWaypoints(gameObject, transform.GetSiblingIndex());
		}
	}
}
