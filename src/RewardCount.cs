/*
 * Empty marker component that LevelManager finds in order to count and clear reward pickups.
 */
using UnityEngine;

public class RewardCount : MonoBehaviour {

	
}
