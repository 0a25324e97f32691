/*
 * Shows a short on-screen message that starts at a quarter of the screen height and drifts upward
 * until a timer hides it.
 */
using UnityEngine;
using System.Collections;

public class UpcomingScore : MonoBehaviour
{
    private GUIStyle myStyle;
    public Font myFont;
    private int myFontSize;
    private float targY;
    private bool duration;
    private string OneShotGainReward;

    private void Start()
    {
        myStyle = new GUIStyle();
        myStyle.normal.textColor = Color.black;
        myStyle.alignment = TextAnchor.MiddleCenter;
        myStyle.font = myFont;

        int dpi = (int)Screen.dpi;
        myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 60);

        myStyle.fontSize = myFontSize;
        duration = false;
        OneShotGainReward = string.Empty;
        targY = (Screen.height * 1) / 4;
    }

    private void OnGUI()
    {
        if (duration)
        {
            GUI.Label(
                new Rect(0f, targY - 2f, (Screen.width * 1920) / 1920, (Screen.height * 500) / 1080), OneShotGainReward, myStyle);
        }
    }

    private void Update()
    {
        if (duration == true)
        {
            // Moves the label up 100 pixels per second, about 370 pixels over the 3.7-second
            // display.
            targY -= (Time.deltaTime * 100);
        }
    }

    /// <summary>
    /// Stopping OffDuration01 first gives each new message a full 3.7 seconds. Only "alert" and
    /// "nothing" set the text and start the hide timer; "oneshot" and "destroy" keep the previous
    /// text and start no timer, so that text stays shown.
    /// </summary>
    public void setDuration(bool value, string tag, string what)
    {
        StopCoroutine("OffDuration01");
        duration = value;
        targY = (Screen.height * 1) / 4;

        if (what == "oneshot")
        {
        }
        else if (what == "destroy")
        {
        }
        else if (what == "alert")
        {
            OneShotGainReward = "select unit!";
            StartCoroutine("OffDuration01");
        }
        else if (what == "nothing")
        {
            OneShotGainReward = "selected unit is empty";
            StartCoroutine("OffDuration01");
        }
    }

    public IEnumerator OffDuration()
    {
        yield return new WaitForSeconds(0.7f);

        duration = false;
        targY = (Screen.height * 1) / 4;
    }

    public IEnumerator OffDuration01()
    {
        yield return new WaitForSeconds(3.7f);

        duration = false;
        targY = (Screen.height * 1) / 4;
    }
}
