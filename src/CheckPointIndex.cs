/*
 * Holds a checkpoint index on a component; the first instance to wake is exposed as cpIndex.
 */
using UnityEngine;

public class CheckPointIndex : MonoBehaviour {
	public static CheckPointIndex cpIndex;

	public int CheckPoint_Index;

	void Awake()
	{
		if (cpIndex == null)
			cpIndex = this;

	}
}
