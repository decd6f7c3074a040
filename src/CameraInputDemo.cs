using UnityEngine;
using SWS;
using DG.Tweening;

//this script is a little example how to implement your own custom input to a extended navigation
public class CameraInputDemo : MonoBehaviour
{
    splineMove myMove;
    public string infoText = "Welcome to this customized input example";

    void Start()
    {
        myMove = this.gameObject.GetComponent<splineMove>();
        //wait at start, otherwise tween is null
        myMove.StartMove();
        myMove.Pause(0);
    }

    void Update()
    {
        //when reach automatically end
        if (myMove.tween == null || myMove.tween.IsPlaying())
            return;

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            myMove.Resume();
        }
    }

    void OnGUI()
    {
        //render messages
        if (myMove.tween != null && myMove.tween.IsPlaying())
            return;

        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);

        Rect rectA = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(rectA, infoText);
    }

    //show custom text messages at touching the object
    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
