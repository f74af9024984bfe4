using UnityEngine;

public class SideCover : MonoBehaviour 
{
    public GameObject topFrame;
    public GameObject botFrame;

	// Use this for initialization
	void Start () 
    {
        // Both frames are hidden as soon as the scene starts.
        topFrame.SetActive(false);
        botFrame.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}
}
