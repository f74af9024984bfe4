// Stand-in for uniSWF (MovieClipBehaviour, PumpkinBehaviour); not uniSWF. A MovieClipBehaviour holds one
// movie clip (see MovieClip.cs for the clip model) on a Stage hosted by itself, and steps it fps frames a
// second of game time while the behaviour is active; nothing is drawn.
using pumpkin.display;
using UnityEngine;

public class MovieClipBehaviour : MonoBehaviour
{
	public float fps = 30f;

	MovieClip mClip;
	float mTime;

	public MovieClip movieClip
	{
		get
		{
			if (mClip == null)
			{
				mClip = new MovieClip();
				new Stage(this).addChild(mClip);
			}
			return mClip;
		}
	}

	void Update()
	{
		for (mTime += Time.deltaTime * fps; mTime >= 1f; mTime -= 1f) movieClip.Step();
	}
}

// A behaviour over a clip; OnStart is its Start.
public class PumpkinBehaviour : MonoBehaviour
{
	void Start() { OnStart(); }

	public virtual void OnStart() { }
}
