using UnityEngine;
using DG.Tweening;

//rotates an object along its  local axis (example helper script)
public class RotationHelper : MonoBehaviour
{
    public float duration;
    public int rotation;

    void Start()
    {
        //example tween setup
        transform.DORotate(new Vector3(rotation, 0, 0), duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
    }
}
