/*
 * Draws a spinning progress indicator. A single instance that persists across scenes loads nine
 * frames from Resources in Awake, and DrawProgressView picks one frame from the wall-clock
 * milliseconds each time GUI code calls it.
 */
using UnityEngine;
using System;

public class ProgressView : MonoBehaviour {
    private Texture2D[] progressViewTexture;
    private int textureIndex;

    private static ProgressView _instance = null;

    public static ProgressView Instance
    {
        get
        {
            // Falls back to searching the scene when no instance has registered itself in Awake
            // yet.
            if (_instance==null)
            {
                _instance=GameObject.FindObjectOfType(typeof(ProgressView)) as ProgressView;
            }
            return _instance;
        }
    }

    void Awake()
    {
        if(_instance==null)
        {
            _instance=this;
            DontDestroyOnLoad(gameObject);
        }
        else if(_instance!=this)
        {
            Destroy(this);
        }

        textureIndex=0;
        progressViewTexture=new Texture2D[9];

        for(int i=0;i<9;++i)
        {
            string filename = "progress_" + (i+1).ToString();
            // Files progress_1 to progress_9 fill indices 0 to 8.
            progressViewTexture[i] = (Texture2D)Resources.Load(filename);
        }
    }

    public void start() {}

    public void DrawProgressView()
    {
        int millisec=DateTime.Now.Millisecond;
        int maxMillisec=1000;
        int count=9;
        maxMillisec = (maxMillisec/count)*count;
        // maxMillisec becomes 111*9 = 999, so the frame is (ms % 999)/111: 500 ms gives frame 4
        // and 998 gives 8, which keeps the index within 0..8.
        textureIndex = (millisec%maxMillisec)/(maxMillisec/count);

        // Centres a 72-pixel square on the screen; the 36-pixel offsets are half its size.
        GUI.DrawTexture(new Rect(Screen.width/2 - 36, Screen.height/2 - 36, 72, 72), progressViewTexture[textureIndex]);
    }
}
