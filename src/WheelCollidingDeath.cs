using UnityEngine;

public class WheelCollidingDeath : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // The collider is stored before DeathDamage runs, so DeathDamage sees the object that was
        // hit.
        if (other.gameObject.tag == "death")
        {
            GameplayManager.GamePlayRef.CollidedObject = other.gameObject;
            GameplayManager.GamePlayRef.DeathDamage();
        }


    }
}
