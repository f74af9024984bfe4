/*
 * Management screen holding the sponsor, trainer and scouter manager slots. Open refreshes the
 * slots, plays their open animation, starts a per-fixed-step cool-time loop and registers with the
 * back-button manager; Close reverses each of these and hides the object after the close
 * animation. Slot clicks open ManagementSelection for manager positions. Skill use is checked
 * against gold, spirit or stamina before CS_UseSkill is sent.
 */
using UnityEngine;
using System.Collections;

public class ManagementMain : MonoBehaviour
{
    public SimpleComeOutBehaviour m_ManagerSlots;

    public ManagerSlotBehaviour m_SponsorSlot;
    public ManagerSlotBehaviour m_TrainerSlot;
    public ManagerSlotBehaviour m_ScouterSlot;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no ManagementMain exists.
    /// ManagementSelectionExt.OpenSafe depends on it.
    /// </summary>
    public static ManagementMain Instance { get; private set; }
    public ManagementSelection ManagementSelection { get; set; }

    void Awake()
    {
        Instance = this;
    }

    public void CreateInstance()
    {
        if (Instance == null)
            Awake();
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void Open()
    {
        Refresh();
        m_ManagerSlots.setOpen();
        RestartCoolTimeCoroutine();
        // The check keeps repeated Open calls from registering the screen twice.
        if (!AppBackButtonManager.Instance.IsHaveObject(this))
            AppBackButtonManager.Instance.AddObject(this);
    }

    public void RestartCoolTimeCoroutine()
    {
        // Stopping first ensures only one cool-time loop runs, however often Open is called.
        StopAllCoroutines();
        StartCoroutine(UpdateCoolTimeRoutine());
    }

    public void Close()
    {
        m_SponsorSlot.Close();
        m_TrainerSlot.Close();
        m_ScouterSlot.Close();
        // Deactivation waits for the slot close animation through OnEndCloseFunc.
        m_ManagerSlots.OnEndCloseFunc = EndCloseManagement;
        m_ManagerSlots.setClose();
        StopAllCoroutines();
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void EndCloseManagement()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        gameObject.SetActive(true);

        m_SponsorSlot.Refresh();
        m_TrainerSlot.Refresh();
        m_ScouterSlot.Refresh();
    }

    System.Collections.IEnumerator UpdateCoolTimeRoutine()
    {
        // Runs until stopped by RestartCoolTimeCoroutine, by Close or by the object's
        // deactivation.
        while (true)
        {
            m_SponsorSlot.UpdateCoolTime(false);
            m_TrainerSlot.UpdateCoolTime(false);
            m_ScouterSlot.UpdateCoolTime(false);
            yield return new WaitForFixedUpdate();
        }
    }

    void OnClickSlot(eChPosition pos)
    {
        if (pos.IsManager())
        {
            ManagementSelection.OpenSafe(pos);

            if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MANAGER11))
            {
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
        }
    }

    void OnClickUseBtn(eChPosition pos)
    {
        if (pos.IsManager())
        {
            MsgBoxManager.Instance.MsgBoxUseManagerSkill.Open(() => SendUseSkillMsg(pos), pos);
        }
    }

    void SendUseSkillMsg(eChPosition pos)
    {
        ManagerSlotInfo slot = Singleton<ManagementManager>.Instance.GetSlot(pos);
        // An empty slot or a skill id missing from the DB ends here without any message.
        if (slot.SlotCard == null)
           return;

        Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(slot.SlotCard.CharInfo.Skill_Main_ID);
        if (skill == null)
           return;

        int? fail_reason = null;
        long cur_val = 0;

        // Effects 101, 102 and 103 compare against gold, spirit and stamina and map to fail codes
        // 0, 2 and 1. Any other effect skips the check.
        switch (skill.Sk_Effect1)
        {
            case 101:
                cur_val = SingletonBehaviour<PlayerAssetManager>.Instance.Gold;
                fail_reason = 0;
                break;
            case 102:
                cur_val = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit;
                fail_reason = 2;
                break;
            case 103:
                cur_val = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
                fail_reason = 1;
                break;
        }

        int val = (int)NumValCalculator.CalcSkillEffectValue(skill, 0, slot.SlotCard.Lv, slot.SlotCard.MainSkLv);
        // A negative value is a cost. With val -50 and 30 of the resource, 50 > 30 fails; val -30,
        // or any value of 0 or more, sends the request.
        if ( fail_reason.HasValue && val < 0 && -val > cur_val)
        {
            OnUseSkillFailed(fail_reason.Value);
            return;
        }

        CS_UseSkill msg = new CS_UseSkill();
        msg.card_handle = slot.SlotCard.Handle;
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg);
    }

    public void OnUseSkillFailed(int fail_reason)
    {
        string text = "ui_n_error_skill_unknown";
        // Codes 0 to 7 pick a specific text key; any other code keeps the unknown-skill text.
        switch (fail_reason)
        {
            case 0: text = "ui_n_info_req_gold"; break;
            case 1: text = "ui_n_info_req_st"; break;
            case 2: text = "ui_n_info_req_sp"; break;
            case 3: text = "ui_n_error_exist"; break;
            case 4: text = "ui_n_error_manager"; break;
            case 5: text = "ui_n_error_slot"; break;
            case 6: text = "ui_n_error_skill"; break;
            case 7: text = "ui_n_error_skill_cooltime"; break;
        }
        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_n_sc_fail_skill", text);
    }

    public void OnRecvChangeManagerMsg()
    {
        // The selection screen hears about the change only while it is active; the slots are
        // refreshed either way.
        if (ManagementSelection != null && ManagementSelection.gameObject.activeSelf)
        {
            ManagementSelection.OnRecvChangeManagerMsg();
        }
        Refresh();
    }

    public void AppBackButtonClick()
    {
        MenuMain.instance.onGotoBack();
    }

}

public static class ManagementMainExt
{
    public static void OpenSafe(this ManagementMain management)
    {
        if (management != null)
        {
            management.Open();
            return;
        }

        // Only the subscene is loaded here; no Open call is queued for it.
        SubSceneManager.Instance.LoadSubScene(eSUBSCENE.MANAGEMENT, MenuMain.instance.MainSceneRootTrans);
    }
}
