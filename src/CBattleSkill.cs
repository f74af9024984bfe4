/*
 * Plays a one-shot skill cut-in for a card. SetBattleSkillEffect activates the object, requests
 * the card's image texture, writes the skill name, lights the background for the card's element,
 * resets the tweens and starts a chain of position tweens. Each tween's onFinished handler
 * disables that tween and enables the next one. The card moves left to center, then center to
 * center alongside a character move, then center to right. At the end the bubble children are
 * destroyed and the object deactivates.
 */
using UnityEngine;
using JsonFx.Json;

public class CBattleSkill : MonoBehaviour {

	const float c_fPlusDelay = 0.3f;

	public TweenPosition TwPosLeftToCenter;
	public TweenPosition TwPosCenterToCenter;
	public TweenPosition TwPosCenterToRight;
	public TweenPosition TwPosCharacterMove;
	public Card SkillCard;
	public int SkillIndex;
	private Transform m_transform;

	public float CardMoveTotalTime;
	public Transform m_BubbleParent;

	void Awake()
	{
		m_transform = transform;
		// Only the three card legs plus c_fPlusDelay are summed; the character move runs in
		// parallel, so it is left out. Example: legs with 0.2 delay and 0.5 duration each give 2.1
		// + 0.3 = 2.4 seconds. The total is computed once here, so later tween edits are not
		// reflected.
		CardMoveTotalTime = TwPosLeftToCenter.delay + TwPosLeftToCenter.duration + TwPosCenterToCenter.delay + TwPosCenterToCenter.duration + TwPosCenterToRight.delay + TwPosCenterToRight.duration + c_fPlusDelay;
	}

	void Start () {
	}

	public void SetBattleSkillEffect()
	{
		gameObject.SetActive(true);

		Skill skillInfo = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillIndex);
		ShowTexture(skillInfo);
		SetInfo(skillInfo);
		ShowElementBG();

		// The tweens are reset before the chain is enabled, so a repeated call starts every leg
		// from its beginning.
		InitTweenPosition();
		SetCardMove();
	}

	void ShowTexture(Skill SkillInfo)
	{
		UITexture texture = m_transform.Find("PanelTexture").Find("Texture").GetComponent<UITexture>();
		string csName = Singleton<ResourceManager>.Instance.GetCardImageCSName(SkillCard.data.CharInfo);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(texture.gameObject, csName, typeof(UITexture), false);
	}

	void SetInfo(Skill SkillInfo)
	{
		// The label shows the name of the card's main skill, found through its character info, not
		// the skill loaded from SkillIndex.
		Skill charMainSkill = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillCard.data.CharInfo.Skill_Main_ID);
		UILabel skillLabel = m_transform.Find("LabelName").GetComponent<UILabel>();
		skillLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(charMainSkill.Sk_na_id_Symbol);
	}

	void ShowElementBG()
	{
		// Elements are numbered from 1, so element value e lights child Element{e-1}. For example,
		// value 3 lights Element2 and hides the other four. Children Element0 to Element4 must
		// exist. The matching case also tints the name label and plays the element's sound.
		for(int i = 0; i< 5; ++i)
		{
			GameObject element = m_transform.Find(string.Format("Element{0}", i)).gameObject;
			UILabel skillLabel = m_transform.Find("LabelName").GetComponent<UILabel>();
			if((int)SkillCard.data.CharInfo.Ch_Element - 1 == i)
			{
				Color col = Singleton<ResourceManager>.Instance.GetElementColor(SkillCard.data.CharInfo.Ch_Element);
				skillLabel.color = col;
				element.SetActive(true);

				CSoundManager.Instance.PlaySkillElementSound(SkillCard.data.CharInfo.Ch_Element);
			}
			else
			{
				element.SetActive(false);
			}
		}
	}

	void InitTweenPosition()
	{
		TwPosLeftToCenter.Reset();
		TwPosCenterToCenter.Reset();
		TwPosCenterToRight.Reset();
		TwPosCharacterMove.Reset();
	}
	void SetCardMove()
	{
		TwPosLeftToCenter.enabled = true;
		// Only the first leg is started here; each finish handler wires up the next leg.
		TwPosLeftToCenter.onFinished = this.EndLeftToCenter;
	}

	void EndLeftToCenter(UITweener Tween)
	{
		Tween.enabled = false;

		// The character tween starts together with the second card leg. Its handler only disables
		// it, so the chain continues through EndCenterToCenter alone.
		TwPosCharacterMove.enabled = true;
		TwPosCharacterMove.onFinished = this.EndCharacterMove;

		TwPosCenterToCenter.enabled = true;
		TwPosCenterToCenter.onFinished = this.EndCenterToCenter;
	}

	void EndCharacterMove(UITweener tween)
	{
		tween.enabled = false;
	}

	void EndCenterToCenter(UITweener tween)
	{
		tween.enabled = false;

		TwPosCenterToRight.enabled = true;
		TwPosCenterToRight.onFinished = this.EndCenterToRight;
	}

	void EndCenterToRight(UITweener Tween)
	{
		Tween.enabled = false;
		
		foreach(Transform child in m_BubbleParent)
		{
			Destroy(child.gameObject);
		}

		// Deactivating here ends the cut-in; a later SetBattleSkillEffect call activates the
		// object again.
		gameObject.SetActive(false);
	}
}
