using UnityEngine;

public class screenCapture : MonoBehaviour
{
    private int numberScreenshot;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.F)){
            // The file is written in the data folder, named by the counter and .png. The counter
            // restarts at 0 each run, so shots from earlier runs get overwritten.
            ScreenCapture.CaptureScreenshot(Application.dataPath+"/"+numberScreenshot.ToString()+".png");
            numberScreenshot++;
        }
    }
}
