using UnityEngine;
using SWS;
using DG.Tweening;

//this script is in according to SplineBaseline, adjust to your own usage
public class PathInputDemo : MonoBehaviour
{
    public float progress;
    splineMove move;
    Animator animator;
    public float speedMultiplier = 10;

    void Start()
    {
        animator = GetComponent<Animator>();
        move = GetComponent<splineMove>();

        //start the tween and pause it at travel begin
        move.StartMove();
        move.Pause(0);

        progress = 0;
    }

    void Update()
    {
        //adjust speed to custom percental progress
        float modSpeed = speedMultiplier / 100;

        float tweenDuration = move.tween.Duration(true);

        if (Input.GetKey("right"))
        {
            //modify progress
            progress += Time.deltaTime * 10 * modSpeed;
            // Clamped to the tween's full duration before scrubbing, so fullPosition stays in
            // range.
            progress = Mathf.Clamp(progress, 0, tweenDuration);
            move.tween.fullPosition = progress;
        }
        if (Input.GetKey("left"))
        {
            //or customize it for your certain usage
            progress -= Time.deltaTime * 10 * modSpeed;
            progress = Mathf.Clamp(progress, 0, tweenDuration);
            move.tween.fullPosition = progress;
        }

        //update baseline character animation speed
        if ((Input.GetKey("right") || Input.GetKey("left")) && progress != 0 && progress != tweenDuration)
        {
            //set absolute speed
            animator.SetFloat("Speed", move.speed);
        }
        else
        {
            animator.SetFloat("Speed", 0);
        }
    }

    void LateUpdate()
    {
        // Runs after Update and adds 180 degrees of yaw each frame while left is held.
        if (Input.GetKey("left"))
        {
            Vector3 angle = transform.localEulerAngles;
            angle.y += 180;
            transform.localEulerAngles = angle;
        }
    }
}
