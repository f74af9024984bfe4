/*
 * Decides from home level whether the player counts as a beginner, and for beginners places a
 * guide arrow over the direct league button on the main page. CreateBattleInfoArrow builds the
 * arrow once, and SetActiveBattleInfoArrow then shows or hides it.
 */
using UnityEngine;

//난이도가 낮은 유저를 신규유저인지 판단하여 신규유저일 때 부자연스러운 부분에 대한 처리및 UI 정보 제시를 한다.
public class BeginnerManager : Singleton<BeginnerManager>
{
	public const int BeginnerLevel = 5;

	/// <summary>
	/// True for home levels below BeginnerLevel, so levels up to 4 count as beginner and level 5
	/// does not.
	/// </summary>
	public bool Beginner { get { return SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv < BeginnerLevel; } }

	public GameObject BattleArrowObject;

	public void Initialize()
	{

	}

	public void CreateBattleInfoArrow()
	{
		if (TutorialManager.CreateInstance || MenuMain.instance == null) return;

		if (Beginner == false) return;

		// Only one arrow is kept, so later calls leave the existing one in place.
		if (BattleArrowObject != null) return;

		BattleArrowObject = Object.Instantiate(Resources.Load("Prefab/Tutorial/TP_GuideArrow")) as GameObject;
		BattleArrowObject.name = "BeginnerArrow";

		GameObject MpBackgroundObj = MenuMain.instance.background.GetComponent<MainBackground>().m_ContentObjs[1];

		Transform parent = MpBackgroundObj.transform;
		if (parent != null)
		{
			BattleArrowObject.transform.parent = parent;
			BattleArrowObject.transform.localScale = Vector3.one;

			Transform strTrnas = parent.Find("MainPageCtrls").Find("BtnDirectLeague");
			if (strTrnas != null)
			{
				Vector3 pos = new Vector3(strTrnas.transform.localPosition.x,
					strTrnas.transform.localPosition.y, 5.0f);

				BattleArrowObject.GetComponent<TP_Arrow>().SetPosAndRot(pos, 0.0f);
			}
		}
	}

	public void SetActiveBattleInfoArrow(bool bActive)
	{
		if (BattleArrowObject != null)
		{
			BattleArrowObject.gameObject.SetActive(bActive);

			if (bActive)
			{
				BattleArrowObject.GetComponentInChildren<UIPauseSpriteAnimation>().Reset();
			}
		}
	}
}
