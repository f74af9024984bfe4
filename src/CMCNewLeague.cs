/*
 * Binds named frame labels of the root movie clip's timeline to handlers. The two move and view
 * labels forward to m_ParentNormal's grid move and new-chapter display. The two sound labels play
 * the clip of the same name through CSoundManager. Update also asks MenuMain to keep its screen
 * cover on every frame while this behaviour runs.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;

public class CMCNewLeague : BasePumpkinBehaviour {

	//-----------------------------------------
	// Member
	//-----------------------------------------
	public GameListNORMAL m_ParentNormal;

	//-----------------------------------------
	// Function
	//-----------------------------------------
	public override void OnStart ()
	{
		base.OnStart ();

		// Each handler runs when playback reaches the frame with that label, so the order of these
		// calls follows the timeline rather than the order of registration.
		root.addFrameScript ("Move_S", MoveStartChapterList );
		root.addFrameScript ("Move_E", MoveEndChapterList );
		root.addFrameScript ("View_P", ViewNewChapter );

		root.addFrameScript ("snd_match_Chapter_1", PlaySound1);
		root.addFrameScript ("snd_match_Chapter_2", PlaySound2);

	}

	// Keep the screen cover on every frame.
	void Update()
	{
		if (MenuMain.instance != null) 
		{
			MenuMain.instance.SetScreenCover (true);
		}
	}

	void MoveStartChapterList(CEvent e) 
	{
		m_ParentNormal.MoveGridByMCNewLeague ();
	}

	void MoveEndChapterList(CEvent e) 
	{}

	void ViewNewChapter(CEvent e) 
	{
		m_ParentNormal.ShowNewChapterByMCNewLeague ();
	}

	void PlaySound1(CEvent e)
	{
		CSoundManager.Instance.PlaySound ("snd_match_Chapter_1");
	}

	void PlaySound2(CEvent e)
	{
		CSoundManager.Instance.PlaySound ("snd_match_Chapter_2");
	}

}
