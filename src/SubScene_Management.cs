/*
 * On load, gives the sponsor, trainer and scouter slot buttons the drag panel taken from
 * MenuMain's background, and passes the skill popup to MenuMain. It then creates and opens
 * ManagementMain.
 */
using UnityEngine;

public class SubScene_Management : SubScene 
{
	public ManagementMain m_ManagementMain;
	public ManagerUseSkillPopup m_ManagerUseSkillPopup;

	public override eSUBSCENE eSubScne { get { return eSUBSCENE.MANAGEMENT; } }

	public override void OnLoad (GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			// All three slot buttons share this single drag panel. This wiring is skipped when
			// MenuMain is absent.
			UIDraggablePanel draggablePanel = MenuMain.instance.background.GetComponent<UIDraggablePanel>();
			m_ManagementMain.m_SponsorSlot.m_SlotBtn.draggablePanel = draggablePanel;
			m_ManagementMain.m_TrainerSlot.m_SlotBtn.draggablePanel = draggablePanel;
			m_ManagementMain.m_ScouterSlot.m_SlotBtn.draggablePanel = draggablePanel;

			MenuMain.instance.ManagerUseSkillPopup = m_ManagerUseSkillPopup;
		}	

		// CreateInstance runs before Open, on every load, including reuse.
		m_ManagementMain.CreateInstance();
		m_ManagementMain.Open();
	}
}
