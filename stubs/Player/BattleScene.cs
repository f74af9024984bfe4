// Stand-in for the Unity player's Battle scene: its root objects with the content that the scene and its
// prefabs hold, as blank placeholders (see PlayerLoop.CreatePlaceholder).
using UnityEngine;

public static partial class Program
{
	static void BuildBattleScene()
	{
		Root<BackBarPanelManager>("BackBarPanelManager");
		CardPanelManager cards = Root<CardPanelManager>("CardPanelManager");
		// The five card slots of each side's line.
		foreach (string side in new[] { "PlayerCards", "RivalCards" })
			for (int i = 0; i < CardPanelManager.c_nMaxCount; i++)
				cards.transform.Find(side + "/BattleCard" + i);
		Root<BattlePanelManager>("BattlePanelManager");
		Root<CommandPanelManager>("CommandPanelManager");
		Root<PopupPanelManager>("PopupPanelManager");
		Root<SkillPanelManager>("SkillPanelManager");
		Root<SWFPanelManager>("SWFPanelManager");
		Root<BackGroundPanelManager>("BackGroundPanelManager");
		Root<BattleAutoAIManager>("BattleAutoAIManager");
		Root<BattlePlayManager>("BattlePlayManager");
		Root<BattleSkillManager>("BattleSkillManager");
		Root<BattleAIManager>("BattleAIManager");
		Root<BattleLogManager>("BattleLogManager");
		Root<BattleSceneManager>("BattleSceneManager");
	}

}
