// Stand-in for the iTween asset's camera fade (iTween): Hash builds the arguments, CameraFadeAdd
// adds the fade object once, CameraFadeTo logs and keeps the fade's amount and time. Nothing is drawn.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public static GameObject cameraFade;
    public static float fadeAmount, fadeTime;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static GameObject CameraFadeAdd()
    {
        if (!cameraFade)
            cameraFade = new GameObject("iTween Camera Fade");
        return cameraFade;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        fadeAmount = Convert.ToSingle(args["amount"]);
        fadeTime = Convert.ToSingle(args["time"]);
        Debug.Log("iTween camera fade to " + fadeAmount + " over " + fadeTime + " s");
    }
}
