/*
 * Animated card-management submenu. Each button posts a selection message, loads the
 * card-management sub-scene and hides the menu at once. Open drives all content tweens together,
 * and on hide the first tween's finish callback deactivates the object. While enabled, the menu is
 * registered with the back-button handler, so a back press closes it with animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardManageSubMenu : MonoBehaviour
{
	public List<UITweener> m_ContentTwList = null;

	bool m_IsShow = false;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void Open(bool flag, bool bImmediate = false)
	{
		// Asking for the state already shown does nothing, so repeated calls cannot restart the
		// tweens.
		if (m_IsShow == flag)
			return;

		m_IsShow = flag;

		if (bImmediate)
		{
			gameObject.SetActive(flag);
			return;
		}

		if (flag == true)
		{
			// Clears a pending hide callback, so a hide that a show interrupts does not deactivate
			// the menu when that tween finishes.
			m_ContentTwList[0].onFinished = null;
			gameObject.SetActive(true);
		}
		else
			m_ContentTwList[0].onFinished = (tween) => { gameObject.SetActive(false); };

		foreach(var tw in m_ContentTwList)
		{
			// Showing takes 0.25 s with a bounce and hiding takes 0.1 s with ease-out. Play(flag)
			// runs the tweens forward to show and backward to hide.
			tw.duration = flag ? 0.25f : 0.1f;
			tw.method = flag ? UITweener.Method.BounceIn : UITweener.Method.EaseOut;
			tw.Play(flag);
			tw.Reset();
		}
	}

	public void Toggle()
	{
		Open(!m_IsShow);
	}

	void FormationBtnClick()
	{
		// The tutorial advances only when it is at the formation step tied to this button.
		if (TutorialManager.CreateInstance)
		{
			if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_FORMAION6))
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

		Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectFormation", null);

		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

		Open(false, true);
	}

	void EnchantBtnClick()
	{
		if (TutorialManager.CreateInstance)
		{
			if (SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT4))
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

		Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectEnchant", null);

		SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

		Open(false, true);
	}

	void EvolutionBtnClick()
	{
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectEvolution", null);

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

		Open(false, true);
	}

	void SellBtnClick()
	{
        Singleton<MsgOverScenesManager>.Instance.PutMsg("SelectSell", null);

        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.CARDMANAGE, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject);

		Open(false, true);
	}

	public void AppBackButtonClick()
	{
		Open(false);
	}
}
