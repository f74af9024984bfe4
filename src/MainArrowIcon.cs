/*
 * Shows the object and restarts its position tween from the start; stop disables the tween and
 * hides the object.
 */
using UnityEngine;

public class MainArrowIcon : MonoBehaviour 
{

	void Start () 
	{
	
	}
	

	void Update () 
	{
	
	}

	public void play()
	{
		this.gameObject.SetActive(true);
		TweenPosition tp = this.GetComponent<TweenPosition>();

		tp.Play(true);
		tp.Reset();
	}

	public void stop()
	{
		this.GetComponent<TweenPosition>().enabled = false;
		this.gameObject.SetActive(false);
	}
	
}
