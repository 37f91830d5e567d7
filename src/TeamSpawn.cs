/*
 * Component that holds only a Team value for the object it sits on.
 */
using UnityEngine;

public class TeamSpawn : MonoBehaviour {
	public Team Team;
}
