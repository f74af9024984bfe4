using UnityEngine;

public class Ground : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Slots are sized as 104 by 104 units, the same size checkCardSlot uses for hit testing, and
	/// drawn at depth 4.
	/// </summary>
	public void AddSlot (GameObject obj, int number) {
		obj.transform.parent = this.transform;
		obj.transform.localScale = new Vector3 (104, 104, 1);
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.GetComponent<UISprite> ().depth = 4;
		obj.GetComponent<CardEmptySlot> ().slotNumber = number;
	}
}
