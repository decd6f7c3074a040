/*
 * Wakes AI cars as they enter a large sphere trigger and puts them to sleep as they leave. On
 * entry it turns on each car's AudioSource and body and sends it "AreaEntered". On exit it turns
 * both off again. Objects tagged "Red" or "Green" are collected, and DisableSignalBool later sends
 * each one "DisableIgnorance" and empties the list.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class AIDetector : MonoBehaviour
{
    
	private List<GameObject> CurrentSignal;
	void Start()
    {
        CurrentSignal = new List<GameObject>();
        var SC = GetComponent<SphereCollider>();
        // Steps of 1 until the radius reaches 100, so 0.5 ends at 100.5 and any radius already at
        // 100 or more is left unchanged.
        while (SC.radius < 100)
          {
            SC.radius += 1;
          }
    }  
    
    void OnTriggerEnter(Collider Col)
	{
       

        if (Col.gameObject.CompareTag("AI"))
		{
            Col.gameObject.transform.GetComponent<AudioSource>().enabled = true;
            
            Col.transform.GetComponent<AICar>().Body.gameObject.SetActive(true);

            // SendMessage by default requires a receiver and logs an error if the car has no
            // AreaEntered method.
            Col.gameObject.SendMessage("AreaEntered");
		}
		if(Col.gameObject.CompareTag("Red") || Col.gameObject.CompareTag("Green"))
		{
            CurrentSignal.Add(Col.gameObject);
		}
	}

    
    void FixedUpdate()
    {
      
    }
    void DisableSignalBool()
  {
		for(int i = 0 ; i< CurrentSignal.Count;i++)
		{
			CurrentSignal[i].SendMessage("DisableIgnorance");
		}
		CurrentSignal.Clear();
  }

	void OnTriggerExit(Collider Col)
	{

		if(Col.gameObject.CompareTag("AI"))
		{
			Col.gameObject.transform.GetComponent<AudioSource>().enabled = false;
			Col.transform.GetComponent<AICar>().Body.gameObject.SetActive(false);
		}
	}
  
}
