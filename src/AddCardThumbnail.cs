using UnityEngine;

public class AddCardThumbnail : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void AddCard(GameObject obj, int index, Card card) 
	{
		// Reparent first so that the local scale and position set next are relative to this
		// container.
		obj.transform.parent = transform;
	    obj.transform.localScale = new Vector3(1, 1, 1);
	    obj.transform.localPosition = new Vector3 (0, 0, 0);
	    obj.GetComponent<CardThumb>().setCard(index, card);
	}
	
}
