using UnityEngine;

/// <summary>
/// Holds a deltaTime field that nothing reads; Start and Update are empty.
/// </summary>
public class FrameRate : MonoBehaviour {
	float deltaTime = 0.0f;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
