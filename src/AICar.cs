/*
 * Drives one AI car along a spline mover (SM), pausing it when either forward ray hits an object
 * tagged "AI" or a trigger tagged "Bus" enters, and resuming it one second after the blocker is
 * gone. checkObject runs every frame from Update, while the trigger callbacks run on physics
 * contacts. Both paths share StopTheCar and the TotalObjectsTriggered counter with ResumeMovement,
 * which lowers the counter and restarts the mover. FixedUpdate spins the wheels only while the car
 * is not stopped. Awake picks the first mesh and material when the arrays are non-empty.
 */
using PathologicalGames;
using UnityEngine;

public class AICar : MonoBehaviour 
{
	public SWS.splineMove SM;
	public MeshFilter VehicleMesh;
	public Mesh[] VehicleMeshes;
	public MeshRenderer VehicleMeshRenderer;
	public Material[] VehicleMaterials;
	public Transform Body;
	public Transform[] Wheels;
	/// <summary>
	/// While StopTheCar is true, FixedUpdate skips wheel spinning; it is set at every pause and
	/// cleared by ResumeMovement and GoFromSignal.
	/// </summary>
	[SerializeField]bool StopTheCar,StopForSignal;
	bool IgnoreSignal;
	public AudioSource AudSrc;
	public AudioClip[] AudClip;
	int HornIndex;

	/// <summary>
	/// Raised once for every frame a ray hits an "AI" object and once for every "Bus" trigger
	/// entry, and lowered once for every ResumeMovement; OnTriggerStay holds the car only while it
	/// is at least 1.
	/// </summary>
	private int TotalObjectsTriggered;


	void Awake () 
	{
		hitObject = null;
		if (VehicleMeshes.Length>0)
		{
			VehicleMesh.mesh = VehicleMeshes[0];
		}
		if (VehicleMaterials.Length>0)
		{
			VehicleMeshRenderer.material=VehicleMaterials[0];
		}
	}
    public static AICar instance;
    float rot;
    public void checkObject()
    {
        Debug.DrawRay(raycaster[0].transform.position, raycaster[0].transform.forward * 5f, Color.green);
        Debug.DrawRay(raycaster[1].transform.position, raycaster[1].transform.forward * 5f, Color.green);
        RaycastHit _hit;

        // With ||, the second ray is cast only when the first misses, so _hit holds the result of
        // whichever ray found something.
        if (Physics.Raycast(raycaster[0].transform.position, raycaster[0].transform.forward, out _hit, 5f) || Physics.Raycast(raycaster[1].transform.position, raycaster[1].transform.forward, out _hit, 5f))
        {
            Debug.Log("raycasting" + _hit.collider.gameObject.name);
            if (_hit.collider.gameObject.tag == "AI")
            {
                TotalObjectsTriggered += 1;
                StopTheCar = true;
                SM.Pause();
                go = _hit.collider.gameObject;
                // On the first object seen, the car only pauses. If the same object is seen again,
                // the car stays paused and any pending resume is cancelled. A different object
                // schedules a resume one second later.
                if (hitObject == null)
                {


                }
                else if (hitObject.GetInstanceID() == go.GetInstanceID())
                {
                    if (TotalObjectsTriggered >= 1)
                    {
                        StopTheCar = true;
                        SM.Pause();
                        if (IsInvoking("ResumeMovement"))
                        {
                            CancelInvoke("ResumeMovement");
                        }
                    }
                }
                else
                {
                    Invoke("ResumeMovement", 1);
                }
                hitting = true;
                hitObject = go;
            }

        }
        else if (hitting)
        {
            hitting = false;
            hitObject = null;
            Invoke("ResumeMovement", 1);
        }
    }
    public GameObject[] raycaster;
    private GameObject hitObject;
    private GameObject go;
    private bool hitting;
    private float RotFactor = 1;
    void Update()
    {
        checkObject();
    }

    /// <summary>
    /// Restarts the mover without touching TotalObjectsTriggered, unlike ResumeMovement.
    /// </summary>
    public void GoFromSignal()
    {
        SM.Resume();
        StopTheCar = false;
    }


    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.CompareTag("Bus"))
        {
          
            TotalObjectsTriggered += 1;
      
            StopTheCar = true;
            SM.Pause();
         
        }
    }

    void OnTriggerStay(Collider Col)
	{
	    if (Col.gameObject.CompareTag("Bus") && TotalObjectsTriggered >= 1)
        {
            StopTheCar = true;
            SM.Pause();


            if (IsInvoking("ResumeMovement"))
            {
                CancelInvoke("ResumeMovement");
            }

        }
    }

	/// <summary>
	/// The one-second delay lets OnTriggerStay, or a repeat ray hit on the same object, cancel the
	/// resume if a bus is still in contact.
	/// </summary>
	void OnTriggerExit(Collider Col)
	{
        if (Col.gameObject.CompareTag("Bus"))
		{
			Invoke("ResumeMovement",1);
		}
	}


    void ResumeMovement()
    {
        TotalObjectsTriggered -= 1;
        StopTheCar = false;
        SM.Resume();
    }


	void StartDetectingSignals()
	{
		IgnoreSignal =false;
	}
	
	

	void FixedUpdate()
	{
		if(StopTheCar)
			return;

		if(Body!=null)
		{
			for(int i = 0 ; i< Wheels.Length ; i ++)
			{
				// rot drops by 0.003 for every wheel on every step, and Rotate is relative, so the
				// spin speeds up. With two wheels, the first step turns them by -0.003 and -0.006
				// degrees, and the next step by -0.009 and -0.012.
				Wheels[i].transform.Rotate(rot-=.003f,0,0);
			}
		}		
	}

}
