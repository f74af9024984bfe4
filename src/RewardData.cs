/*
 * Reward value types. RewardData holds a reward type and one integer value. The subclasses reuse
 * that value as an id: a box id with a count, or a card's character id with level, new flag and
 * four stat bonus counts.
 */
using UnityEngine;

public class RewardData
{
    public RewardData(eRewardType type, int val)
    {
        // SetData is virtual, so a subclass override runs here before the subclass constructor
        // body.
        this.SetData(type, val);
    }

    public eRewardType RewardType { get; protected set; }
    /// <summary>
    /// Its meaning depends on RewardType: an amount, an item id or a character id.
    /// </summary>
    public int Val { get; protected set; }

    public virtual void SetData( eRewardType type, int val )
    {
        RewardType = type;
        Val = val;
    }
}

public class RewardData_Box : RewardData
{
    public RewardData_Box(eRewardType type, int id, int cnt) : base(type, id)
    {
        Cnt = cnt;
    }

    /// <summary>
    /// 상자 아이템 아이디
    /// </summary>
    public int ID { get { return Val; } private set { Val = value; } }
    public int Cnt { get; private set; }

    public void SetBoxData(eRewardType type, int id, int cnt)
    {
        SetData(type, id);
        Cnt = cnt;
    }
}

public class RewardData_Card : RewardData
{
    public RewardData_Card(int id, ushort lv, bool isNew = false, ushort powPlusCnt = 0, ushort tecPlusCnt = 0, ushort phyPlusCnt = 0, ushort spdPlusCnt = 0)
        : base(eRewardType.CARD, id) 
    {
        // Sets every card field, including Lv, and fixes the type to CARD.
        SetCardData(id, lv, isNew, powPlusCnt, tecPlusCnt, phyPlusCnt, spdPlusCnt );
        Lv = lv;
    }

    /// <summary>
    /// 캐릭터 아이디
    /// </summary>
    public int ID { get { return Val; } private set { Val = value; } }
    public ushort Lv { get; private set; }
    public bool IsNew { get; private set; }

    public ushort POWPlusCnt { get; private set; }
    public ushort TECPlusCnt { get; private set; }
    public ushort PHYPlusCnt { get; private set; }
    public ushort SPDPlusCnt { get; private set; }

    public void SetCardData(int id, ushort lv, bool isNew, ushort powPlusCnt = 0, ushort tecPlusCnt = 0, ushort phyPlusCnt = 0, ushort spdPlusCnt = 0)
    {
        SetData(eRewardType.CARD, id);
        Lv = lv;
        IsNew = isNew;
        POWPlusCnt = powPlusCnt;
        TECPlusCnt = tecPlusCnt;
        PHYPlusCnt = phyPlusCnt;
        SPDPlusCnt = spdPlusCnt;
    }
}
