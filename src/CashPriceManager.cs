/*
 * Keeps the cash price table and the latest gift box status. PutInData files each price entry by
 * id for GetCashPriceInfo and in arrival order for PriceInfoList, and Clear empties both price
 * stores. OnUpdateGiftBox replaces the gift box count, cooldown and history from a server message,
 * then asks the gift box message box to reload.
 */
using System;
using System.Collections.Generic;

public class CashPriceManager : Singleton<CashPriceManager>
{
    private List<BasicCash> m_PriceInfoList = new List<BasicCash>();
    private Dictionary<int, BasicCash> m_PriceInfoDic = new Dictionary<int, BasicCash>();
    private List<RewardData> m_GiftBoxHistory = new List<RewardData>();

    public List<BasicCash> PriceInfoList { get { return m_PriceInfoList; } }
    public int AvailablePackageID { get; set; }
    public bool IsGiftBoxInfoValid { get; private set; }
    public int GiftBoxRemainCnt { get; private set; }
    public DateTime GiftBoxCooldownTm { get; private set; }
    public List<RewardData> GiftBoxHistory { get { return m_GiftBoxHistory; } }

    private CashPriceManager()
    {

    }

    public void Clear()
    {
        m_PriceInfoDic.Clear();
        m_PriceInfoList.Clear();
    }

    public void PutInData(BasicCash data)
    {
        // The dictionary indexer replaces an entry with the same id, while the list gains one
        // entry per call.
        m_PriceInfoDic[(int)data.id] = data;
        m_PriceInfoList.Add(data);
    }
    public BasicCash GetCashPriceInfo(int id)
    {
        BasicCash info = null;
        // An unknown id leaves info null, so the caller gets null rather than an exception.
        m_PriceInfoDic.TryGetValue(id, out info);
        return info;
    }

    public void OnUpdateGiftBox(SC_UpdateGiftBox msg)
    {
        IsGiftBoxInfoValid = true;
        GiftBoxRemainCnt = msg.remain_count;
        // Turns relative seconds into an absolute local time: 90 remaining seconds becomes now
        // plus 90 seconds.
        GiftBoxCooldownTm = DateTime.Now.AddSeconds(msg.remain_second);
        m_GiftBoxHistory.Clear();
        for (int i = 0; i < msg.type.Length; i++)
        {
            // A zero type ends the used part of the arrays; value is read at the same index as
            // type.
            if (msg.type[i] == 0)
            {
                break;
            }
            m_GiftBoxHistory.Add(new RewardData((eRewardType)msg.type[i], msg.value[i]));
        }

        if (MsgBoxManager.Instance != null)
        {
            MsgBoxManager.Instance.MsgBoxOpenGiftBox.LoadInfo();
        }
    }
}
