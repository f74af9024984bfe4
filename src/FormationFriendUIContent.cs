/*
 * Card list entry that stores whether it is a hero in its frame sprite name, which IsHero both
 * reads and writes.
 */
using UnityEngine;

public class FormationFriendUIContent : CardListUIContent
{
	public UISprite m_Frame;

	public override InvenCard CardInfo
	{
		set
		{
			// Runs Start before the base setter, so Unity's own Start call later finds m_IsStarted
			// set and does not clear the text again.
			if (m_IsStarted == false)
				Start();
			base.CardInfo = value;
		}
	}
	
	bool m_IsStarted = false;

	void Start()
	{
		if (m_IsStarted == false)
		{
			m_IsStarted = true;

			PrintText(string.Empty);
		}
	}

	public bool IsHero
	{
		get
		{
			return m_Frame.spriteName == "thumbFrame_hero";
		}
		set
		{
			if (value == true)
				m_Frame.spriteName = "thumbFrame_hero";
			else
				m_Frame.spriteName = "thumbFrame_friend";
		}
	}
}
