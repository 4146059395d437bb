/*
 * Component that only holds one public FrozenCountType value, frozenCount.
 */
using UnityEngine;

public class ObstacleType : MonoBehaviour {

	public FrozenCountType frozenCount;
}
