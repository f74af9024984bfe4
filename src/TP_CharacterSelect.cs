/*
 * Drives the tutorial's starting-team picker: two main-character panels, each with an info panel
 * listing three support characters, all filled in Awake from DBManager text and character data.
 * Clicking a main button slides the panels with TweenPosition. The tween's onFinished callback
 * then re-enables input and rewires that button through UIButtonMessage.functionName, so the next
 * click calls BackBtnClick, which reverses the slide. m_nCurIndex (0 none, 1 left, 2 right) and
 * m_nEnableSelect are the shared state, and the main and back handlers return early while a slide
 * runs. A select button stores m_nCurIndex as the player's default card and sends it to the
 * server.
 */
using UnityEngine;

public class TP_CharacterSelect : MonoBehaviour
{
	/// <summary>
	/// Slide distances and rest x positions for the tweens; BackBtnClick returns the panels to the
	/// fixed positions -40, 40 and 660 rather than undoing each offset.
	/// </summary>
	const float c_fMoveCharPosX = 600.0f;
	const float c_fMoveCharInfoPosX = 580.0f;
	const float c_fRightInfoPosX = 660.0f;
	const float c_fLeftPosX = -40.0f;
	const float c_fRightPosX = 40.0f;

	/// <summary>
	/// Character ids looked up in DBManager for names, thumbnails and sounds; the left team is
	/// shown under m_ParentLeftInfo and the right team under m_ParentRightInfo.
	/// </summary>
	const int c_nLeftCharId = 10101;
	const int c_nLeftSub0Id = 10121;
	const int c_nLeftSub1Id = 10122;
	const int c_nLeftSub2Id = 40181;

	const int c_nRightCharId = 10201;
	const int c_nRightSub0Id = 10202;
	const int c_nRightSub1Id = 10226;
	const int c_nRightSub2Id = 40282;

	/// <summary>
	/// Number of voice clips cycled per button; CurSoundIndex wraps to 0 when it reaches this
	/// value.
	/// </summary>
	const int c_nMaxSoundCount = 3;

	Transform m_transform;

	public Transform m_ParentLeft;
	public Transform m_ParentLeftInfo;
	public Transform m_ParentRight;
	public Transform m_ParentRightInfo;

	/// <summary>
	/// Which side is open: 0 neither, 1 left, 2 right. The select handlers also send this value as
	/// the default card.
	/// </summary>
	int m_nCurIndex = 0;
	int m_nCurSoundIndex = 0;
	/// <summary>
	/// Wraps on set: with the index at 2, ++ stores 3, which resets it to 0, so the sound handlers
	/// pass clip numbers 1, 2, 3, 1, and so on. All eight sound buttons share this one counter.
	/// </summary>
	public int CurSoundIndex
	{
		set
		{
			m_nCurSoundIndex = value;
			if (m_nCurSoundIndex >= c_nMaxSoundCount)
				m_nCurSoundIndex = 0;
		}
		get
		{
			return m_nCurSoundIndex;
		}
	}
	/// <summary>
	/// False while a slide tween runs. The main and back click handlers clear it, and only
	/// EndRightMove and EndMoveRightInfo set it again.
	/// </summary>
	bool m_nEnableSelect = true;

	/// <summary>
	/// Activates all four panels, then fills the title, info and per-character labels from
	/// DBManager text keys.
	/// </summary>
	void Awake()
	{
		m_transform = transform;

		m_ParentLeft.gameObject.SetActive(true);
		m_ParentRight.gameObject.SetActive(true);
		m_ParentLeftInfo.gameObject.SetActive(true);
		m_ParentRightInfo.gameObject.SetActive(true);

		UILabel TextLabel = null;
		TextLabel = m_transform.Find("LabelName").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_select_title");

		TextLabel = m_ParentLeftInfo.Find("LabelInfo").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_starting_member");

		TextLabel = m_ParentRightInfo.Find("LabelInfo").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_starting_member");

		SetStaticChildText();
		// The last argument picks the text-key family: 2 for the left team and 3 for the right,
		// matching the mc2 and mc3 keys in SetStaticChildText.
		SetStaticSubCharacterText(m_ParentLeftInfo, c_nLeftSub0Id, c_nLeftSub1Id, c_nLeftSub2Id, 2);
		SetStaticSubCharacterText(m_ParentRightInfo, c_nRightSub0Id, c_nRightSub1Id, c_nRightSub2Id, 3);
	}

	void SetStaticChildText()
	{
		UILabel TextLabel = null;

		// Main-character names come from each character's Ch_Name_ID_Symbol key; the position
		// labels use a fixed key per side.
		Character sCharacter = SingletonBehaviour<DBManager>.Instance.GetCharacter(c_nLeftCharId);
		Character sRightCharacter = SingletonBehaviour<DBManager>.Instance.GetCharacter(c_nRightCharId);

		Transform mainBtn = m_ParentLeft.Find("BtnMainLeft");
		TextLabel = mainBtn.Find("LabelName").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(sCharacter.Ch_Name_ID_Symbol);

		TextLabel = mainBtn.Find("LabelPosition").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("mc2_position_main");

		Transform middleBtn = m_ParentLeftInfo.Find("BtnLeftSelect");
		TextLabel = middleBtn.Find("LabelStart").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_start");

		// right
		Transform mainBtnRight = m_ParentRight.Find("BtnMainRight");
		TextLabel = mainBtnRight.Find("LabelName").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(sRightCharacter.Ch_Name_ID_Symbol);

		TextLabel = mainBtnRight.Find("LabelPosition").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("mc3_position_main");

		Transform middleBtnRight = m_ParentRightInfo.Find("BtnRightSelect");
		TextLabel = middleBtnRight.Find("LabelStart").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_start");
	}

	/// <summary>
	/// Fills the Sub0, Sub1 and Sub2 children of Parent with a name, position text and thumbnail
	/// for the given ids. Position keys are built from TextIdx, e.g. TextIdx 2 for Sub1 gives
	/// "mc2_position_support2".
	/// </summary>
	void SetStaticSubCharacterText(Transform Parent, int Sub0Id, int Sub1Id, int Sub2Id, int TextIdx )
	{
		UILabel TextLabel = null;
		Character sCharacter;

		Transform sub0 = Parent.Find("Sub0");
		sCharacter = SingletonBehaviour<DBManager>.Instance.GetCharacter( Sub0Id );
		sub0.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText( sCharacter.Ch_Name_ID_Symbol );
		sub0.Find("LabelPos").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("mc{0}_position_support1", TextIdx));
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sub0.Find("Texture").GetComponent<UISprite>(), sCharacter, true);

		Transform sub1 = Parent.Find("Sub1");
		sCharacter = SingletonBehaviour<DBManager>.Instance.GetCharacter( Sub1Id );
		sub1.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText( sCharacter.Ch_Name_ID_Symbol );
		sub1.Find("LabelPos").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("mc{0}_position_support2", TextIdx));
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sub1.Find("Texture").GetComponent<UISprite>(), sCharacter, true);
		
		Transform sub2 = Parent.Find("Sub2");
		sCharacter = SingletonBehaviour<DBManager>.Instance.GetCharacter( Sub2Id );
		sub2.Find("LabelName").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText( sCharacter.Ch_Name_ID_Symbol );
		sub2.Find("LabelPos").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("mc{0}_position_support3", TextIdx));
		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sub2.Find("Texture").GetComponent<UISprite>(), sCharacter, true);

		// sCharacter still holds the Sub2 character here, so only Sub2 shows a main skill name and
		// description.
		Skill sSkill = SingletonBehaviour<DBManager>.Instance.GetSkill( sCharacter.Skill_Main_ID );

		TextLabel = sub2.Find("LabelInfo").GetComponent<UILabel>();
		TextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(sSkill.Sk_na_id_Symbol);

		TextLabel = sub2.Find("LabelEff").GetComponent<UILabel>();
		TextLabel.text = sSkill.GetDescStr(1,1);
	}

	/// <summary>
	/// Opens the left side by sliding the right panel 600 units further right; on completion,
	/// EndRightMove shows the left info panel.
	/// </summary>
	void MainLeftBtnClick(GameObject BtnObject)
	{
		if (!m_nEnableSelect)
			return;
		m_nCurIndex = 1;

		TweenPosition sTween = m_ParentRight.GetComponent<TweenPosition>();
		// from is read from the current position, so the slide starts wherever the panel is now.
		sTween.from = sTween.transform.localPosition;
		sTween.to = sTween.transform.localPosition + Vector3.right * c_fMoveCharPosX;
		sTween.Play(true);
		sTween.Reset();
		// This callback stays attached to the right panel's tween after the click, and later
		// return slides also trigger it.
		sTween.onFinished = EndRightMove;
		m_nEnableSelect = false;
	}

	/// <summary>
	/// Opens the right side: the left and right panels both slide 600 units left and the right info
	/// panel slides 580 units left. Only the info tween's completion (EndMoveRightInfo) re-enables
	/// input.
	/// </summary>
	void MainRightBtnClick()
	{
		if (!m_nEnableSelect)
			return;
		m_nCurIndex = 2;
		TweenPosition sTween = m_ParentLeft.GetComponent<TweenPosition>();
		sTween.from = sTween.transform.localPosition;
		sTween.to = sTween.transform.localPosition + Vector3.left * c_fMoveCharPosX;
		sTween.Play(true);
		sTween.Reset();

		TweenPosition sRightTween = m_ParentRight.GetComponent<TweenPosition>();
		sRightTween.from = sRightTween.transform.localPosition;
		sRightTween.to = sRightTween.transform.localPosition + Vector3.left * c_fMoveCharPosX;
		sRightTween.Play(true);
		sRightTween.Reset();

		TweenPosition sInfo = m_ParentRightInfo.GetComponent<TweenPosition>();
		sInfo.from = sInfo.transform.localPosition;
		sInfo.to = sInfo.transform.localPosition + Vector3.left * c_fMoveCharInfoPosX;
		sInfo.Play(true);
		sInfo.Reset();
		sInfo.onFinished = EndMoveRightInfo;
		m_nEnableSelect = false;
	}

	/// <summary>
	/// Both the opening slide and BackBtnClick's return slide play forward, so both reach
	/// tweenFactor 1. m_nCurIndex then decides the wiring: 0 restores MainRightBtnClick with an
	/// unrotated sprite, and anything else turns the button into BackBtnClick with the sprite
	/// rotated 270 degrees.
	/// </summary>
	void EndMoveRightInfo(UITweener tween)
	{
		if (tween.tweenFactor >= 1.0f)
		{
			m_nEnableSelect = true;

			Transform mainBtn = m_ParentRight.Find("BtnMainRight");
			if (m_nCurIndex == 0)
			{
				m_ParentRight.Find("BtnMainRight").GetComponent<UIButtonMessage>().functionName = "MainRightBtnClick";

				mainBtn.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_check_white";
				mainBtn.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
			else
			{
				m_ParentRight.Find("BtnMainRight").GetComponent<UIButtonMessage>().functionName = "BackBtnClick";
				mainBtn.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_down_white";
				mainBtn.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = Quaternion.Euler(0, 0, 270);
			}
		}
	}

	/// <summary>
	/// Closes whichever side is open. For the left side it plays the left info tween backward; for
	/// the right side it tweens the left, right and right-info panels to their fixed rest x
	/// positions. m_nCurIndex is set to 0 before any callback runs, and EndMoveRightInfo and
	/// EndRightMove rely on that value.
	/// </summary>
	void BackBtnClick()
	{
		if (!m_nEnableSelect)
			return;
		if (m_nCurIndex == 1)
		{
			MoveLeftInfo(false);
		}
		else if (m_nCurIndex == 2)
		{
			TweenPosition sTween = m_ParentLeft.GetComponent<TweenPosition>();
			sTween.from = sTween.transform.localPosition;
			// to is absolute, x -40 with y and z 0, so the panel lands at its rest position
			// whatever its offset was.
			sTween.to = Vector3.right * c_fLeftPosX;
			sTween.Play(true);
			sTween.Reset();

			TweenPosition sRightCharTween = m_ParentRight.GetComponent<TweenPosition>();
			sRightCharTween.from = sRightCharTween.transform.localPosition;
			sRightCharTween.to = Vector3.right * c_fRightPosX;
			sRightCharTween.Play(true);
			sRightCharTween.Reset();

			TweenPosition sRightInfo = m_ParentRightInfo.GetComponent<TweenPosition>();
			sRightInfo.from = sRightInfo.transform.localPosition;
			sRightInfo.to = Vector3.right * c_fRightInfoPosX;
			sRightInfo.Play(true);
			sRightInfo.Reset();
			sRightInfo.onFinished = EndMoveRightInfo;
		}

		m_nCurIndex = 0;
		m_nEnableSelect = false;
	}

	/// <summary>
	/// Runs when the right panel's tween ends. After MainLeftBtnClick (index 1) it reveals the left
	/// info panel and rewires the left main button to BackBtnClick. When it fires for the return
	/// slide started in EndMoveLeftInfo, m_nCurIndex is already 0, so it only re-enables input.
	/// </summary>
	void EndRightMove(UITweener tween)
	{
		if (tween.tweenFactor >= 1.0f)
		{
			m_nEnableSelect = true;

			if (m_nCurIndex == 1)
			{
				MoveLeftInfo(true);
				m_ParentLeft.Find("BtnMainLeft").GetComponent<UIButtonMessage>().functionName = "BackBtnClick";

				Transform mainBtn = m_ParentLeft.Find("BtnMainLeft");
				mainBtn.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_down_white";
				mainBtn.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = Quaternion.Euler(0, 0, 270);
			}
		}
	}

	/// <summary>
	/// Plays the left info panel's tween forward to show the panel or backward to hide it, using
	/// the from/to set on the component itself. EndMoveLeftInfo handles the end.
	/// </summary>
	void MoveLeftInfo( bool bForward )
	{
		TweenPosition sInfo = m_ParentLeftInfo.GetComponent<TweenPosition>();
		sInfo.Play(bForward);
		sInfo.Reset();
		sInfo.onFinished = EndMoveLeftInfo;
	}

	/// <summary>
	/// Acts only when the tween has run backward to 0, which follows BackBtnClick; a forward run
	/// ending at 1 is ignored. It restores the left main button to MainLeftBtnClick and starts the
	/// right panel back toward x 40.
	/// </summary>
	void EndMoveLeftInfo(UITweener tween)
	{
		if (tween.tweenFactor <= 0.0f)
		{
			// Detached here; MoveLeftInfo attaches it again on the next play.
			tween.onFinished = null;
			m_ParentLeft.Find("BtnMainLeft").GetComponent<UIButtonMessage>().functionName = "MainLeftBtnClick";
			Transform mainBtn = m_ParentLeft.Find("BtnMainLeft");
			mainBtn.Find("SprCheck").GetComponent<UISprite>().spriteName = "global_listBtn_con_check_white";
			mainBtn.Find("SprCheck").GetComponent<UISprite>().transform.localRotation = Quaternion.Euler(0, 0, 0);

			// 캐릭터를 원래 위치로 이동.
			TweenPosition sTween = m_ParentRight.GetComponent<TweenPosition>();
			sTween.from = sTween.transform.localPosition;
			sTween.to = Vector3.right * c_fRightPosX;
			// The tween is restarted by enabling it instead of calling Play, so it keeps its last
			// direction. Its onFinished is still EndRightMove from MainLeftBtnClick, and that
			// callback restores input when the slide ends.
			sTween.enabled = true;
			sTween.Reset();
		}
	}

	/// <summary>
	/// Stores m_nCurIndex as the default card locally and lets TutorialManager react before sending
	/// CS_DefaultCard to the server. A value of 2 later makes TutorialAtlasList pick its second
	/// atlas.
	/// </summary>
	void RightSelectBtnClick()
	{
		Debug.Log(m_nCurIndex);

		CS_DefaultCard sPacket = new CS_DefaultCard();
		sPacket.index = m_nCurIndex;

		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)sPacket.index;
		SingletonBehaviour<TutorialManager>.Instance.SetDefaultCard();

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sPacket);
	}

	/// <summary>
	/// Same steps as RightSelectBtnClick. Both send m_nCurIndex, so the side opened last decides
	/// the value, not which button was pressed.
	/// </summary>
	void LeftSelectBtnClick()
	{
		Debug.Log(m_nCurIndex);

		CS_DefaultCard sPacket = new CS_DefaultCard();
		sPacket.index = m_nCurIndex;

		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)sPacket.index;
		SingletonBehaviour<TutorialManager>.Instance.SetDefaultCard();

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sPacket);
	}

	/// <summary>
	/// Plays the current clip number (CurSoundIndex + 1, so 1 to 3) for the left main character,
	/// then advances the shared counter.
	/// </summary>
	void LeftSndBtnClick()
	{
		CSoundManager.Instance.PlayCharBattleSound(c_nLeftCharId, CurSoundIndex + 1);
		CurSoundIndex++;

	}

	void RightSndBtnClick()
	{
		CSoundManager.Instance.PlayCharBattleSound(c_nRightCharId, CurSoundIndex + 1);
		CurSoundIndex++;
	}

	void LeftSound0BtnClick()
	{
		CSoundManager.Instance.PlayCharBattleSound(c_nLeftSub0Id, CurSoundIndex + 1);
		CurSoundIndex++;
	}

	void LeftSound1BtnClick()
	{
		CSoundManager.Instance.PlayCharBattleSound(c_nLeftSub1Id, CurSoundIndex + 1);
		CurSoundIndex++;
	}

	/// <summary>
	/// Sub2 uses the ready sound instead of the battle sound, with the same clip numbering.
	/// </summary>
	void LeftSound2BtnClick()
	{
		CSoundManager.Instance.PlayCharReadySound(c_nLeftSub2Id, CurSoundIndex + 1);
		CurSoundIndex++;
	}

	void RightSound0BtnClick()
	{
		CSoundManager.Instance.PlayCharBattleSound(c_nRightSub0Id, CurSoundIndex + 1);
		CurSoundIndex++;
	}

	void RightSound1BtnClick()
	{
		CSoundManager.Instance.PlayCharBattleSound(c_nRightSub1Id, CurSoundIndex + 1);
		CurSoundIndex++;
	}

	void RightSound2BtnClick()
	{
		// The right Sub2 also uses the ready sound, mirroring LeftSound2BtnClick.
		CSoundManager.Instance.PlayCharReadySound(c_nRightSub2Id, CurSoundIndex + 1);
		CurSoundIndex++;
	}
}
