/*
 * Slides the menu character in and out with its TweenPosition, playing forward to open and in
 * reverse to close. The entrance plays in Start unless IsForbidAppearMotion was set first.
 */
using UnityEngine;

public class MenuCharacter: MonoBehaviour {
	private bool m_IsForbidAppearMotion;
	
	public bool IsForbidAppearMotion {
		get { return m_IsForbidAppearMotion; }
		set {
			m_IsForbidAppearMotion = value;
			// Jumps straight to the tween's end position and turns the tween off, so the character
			// appears already in place.
			if(m_IsForbidAppearMotion) {
				TweenPosition oTweenPosition = GetComponent<TweenPosition>();
				transform.localPosition = oTweenPosition.to;
				oTweenPosition.enabled = false;
			}
		}
	}
	
	private void Start(){
		if(IsForbidAppearMotion == false)
			open (true);
	}
	
	public void setOpen() {
		open (true);
	}
	
	public void setClose() {
		open (false);
	}
	
	private void open(bool flag) {
		TweenPosition	oTweenPosition = GetComponent<TweenPosition>();
		oTweenPosition.Play(flag);
		oTweenPosition.Reset();
	}
}
