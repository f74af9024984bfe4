/*
 * Shows at most one of three page objects. All start hidden, and setPage activates page1 for 0,
 * page2 for 1 and page3 for any other value, including negatives.
 */
using UnityEngine;

public class MainPage : MonoBehaviour {

    public GameObject page1;
    public GameObject page2;
    public GameObject page3;

	// Use this for initialization
	void Start () {
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void setPage(int page)
    {
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(false);

        if (page == 0)
            page1.SetActive(true);
        else if (page == 1)
            page2.SetActive(true);
        else
            page3.SetActive(true);
    }
}
