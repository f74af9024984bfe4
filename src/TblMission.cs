/*
 * Holds mission records read from XML. Mission carries three goal slots, and SMission extends it
 * to eighteen, adding a second name ID and start and end day values. Each slot is spread across
 * four parallel arrays (type, target, reward type and reward rate), and each numbered attribute is
 * a thin view onto one array index, so slot n always lives at index n-1. SMission's constructor
 * replaces the arrays that the Mission constructor allocated, which lets the inherited slot 1 to 3
 * properties write into the larger arrays. Name and sponsor strings are stored only as Symbol
 * values and are converted back to strings when read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// ミッション
/// </summary>
public class Mission : IData<int>
{
    /// <summary>
    /// Goal type per slot. Together with the three arrays below it forms one record per slot, and
    /// all four need the same length, because each numbered property indexes one of them at a fixed
    /// position.
    /// </summary>
    public eMissionType[] arMissionType;
    /// <summary>
    /// Target value per slot, matched by index to arMissionType.
    /// </summary>
    public int[] arMissionTarget;
    public eMissionRewardType[] arMissionRewardType;
    /// <summary>
    /// Reward rate per slot, matched by index to arMissionRewardType.
    /// </summary>
    public int[] arMissionRewardRate;

    /// <summary>
    /// Allocates three slots per array to match the mission_*1 to mission_*3 properties. Until a
    /// setter runs, every slot holds its default value: 0 for the ints and the zero value for the
    /// enums.
    /// </summary>
    public Mission()
    {
        arMissionType = new eMissionType[3];
        arMissionTarget = new int[3];
        arMissionRewardType = new eMissionRewardType[3];
        arMissionRewardRate = new int[3];
    }

    [XmlAttribute]
    public int mission_id { get; set; }

    /// <summary>
    /// The string itself is not kept. The setter wraps it in a new Symbol, and the getter reads it
    /// back through GetStrSafe, so what serializes out is whatever that call returns.
    /// </summary>
    [XmlAttribute]
    public string mission_na_id1
    {
        get
        {
            return mission_na_id1_Symbol.GetStrSafe();
        }
        set
        {
            mission_na_id1_Symbol = new Symbol(value);
        }
    }

    /// <summary>
    /// XmlIgnore keeps the Symbol out of the XML, since the string property above already carries
    /// it. The private setter means that only assigning mission_na_id1 replaces it.
    /// </summary>
    [XmlIgnore] public Symbol mission_na_id1_Symbol { get; private set; }

    /// <summary>
    /// Slot 1: each of these four properties reads and writes index 0 of its own array. Setting
    /// them from XML fills the arrays in place, and a change made to an array element shows up here
    /// too.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type1
    {
        get { return arMissionType[0]; }
        set { arMissionType[0] = value; }
    }

    [XmlAttribute]
    public int mission_target1
    {
        get { return arMissionTarget[0]; }
        set { arMissionTarget[0] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword1
    {
        get { return arMissionRewardType[0]; }
        set { arMissionRewardType[0] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate1
    {
        get { return arMissionRewardRate[0]; }
        set { arMissionRewardRate[0] = value; }
    }

    /// <summary>
    /// Slot 2 is index 1 of each of the four arrays.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type2
    {
        get { return arMissionType[1]; }
        set { arMissionType[1] = value; }
    }

    [XmlAttribute]
    public int mission_target2
    {
        get { return arMissionTarget[1]; }
        set { arMissionTarget[1] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword2
    {
        get { return arMissionRewardType[1]; }
        set { arMissionRewardType[1] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate2
    {
        get { return arMissionRewardRate[1]; }
        set { arMissionRewardRate[1] = value; }
    }

    /// <summary>
    /// Slot 3 is index 2, the last index a plain Mission has. SMission continues from slot 4 at
    /// index 3.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type3
    {
        get { return arMissionType[2]; }
        set { arMissionType[2] = value; }
    }

    [XmlAttribute]
    public int mission_target3
    {
        get { return arMissionTarget[2]; }
        set { arMissionTarget[2] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword3
    {
        get { return arMissionRewardType[2]; }
        set { arMissionRewardType[2] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate3
    {
        get { return arMissionRewardRate[2]; }
        set { arMissionRewardRate[2] = value; }
    }

    /// <summary>
    /// Same Symbol wrapping as mission_na_id1, with its own backing Symbol below.
    /// </summary>
    [XmlAttribute]
    public string mission_sponser_info
    {
        get
        {
            return mission_sponser_info_Symbol.GetStrSafe();
        }
        set
        {
            mission_sponser_info_Symbol = new Symbol(value);
        }
    }

    [XmlIgnore] public Symbol mission_sponser_info_Symbol { get; private set; }

    [XmlAttribute]
    public int mission_manager { get; set; }

    /// <summary>
    /// The IData&lt;int&gt; key for a plain Mission. It is read-only, so it takes no part in the
    /// XML.
    /// </summary>
    public int Key
    {
        get { return mission_id; }
    }
}

/// <summary>
/// ミッション表
/// </summary>
public class Missions : IDataList<Mission, int>
{
    /// <summary>
    /// Each Mission element under the root becomes one Mission in DataList.
    /// </summary>
    [XmlElement("Mission")]
    public List<Mission> DataList { get; set; }
}

/// <summary>
/// スペシャルミッション
/// </summary>
public class SMission : Mission, IData<int>
{
    /// <summary>
    /// The Mission constructor runs first and allocates three slots. These lines then replace all
    /// four arrays with 18-slot ones, so the base arrays are discarded. The inherited slot 1 to 3
    /// properties then write indices 0 to 2 of the new arrays, and the properties below fill
    /// indices 3 to 17.
    /// </summary>
    public SMission()
    {
        arMissionType = new eMissionType[18];
        arMissionTarget = new int[18];
        arMissionRewardType = new eMissionRewardType[18];
        arMissionRewardRate = new int[18];
    }

    /// <summary>
    /// Declared again with the same name, so it hides Mission.mission_id rather than overriding it.
    /// An SMission holds two separate mission_id values, and code that holds a Mission reference
    /// reads the base one.
    /// </summary>
    [XmlAttribute]
    public int mission_id { get; set; }

    /// <summary>
    /// Also hides the base member of the same name and has its own backing Symbol below. The base
    /// mission_na_id1_Symbol is a separate property that this setter never touches.
    /// </summary>
    [XmlAttribute]
    public string mission_na_id1
    {
        get
        {
            return mission_na_id1_Symbol.GetStrSafe();
        }
        set
        {
            mission_na_id1_Symbol = new Symbol(value);
        }
    }

    [XmlIgnore] public Symbol mission_na_id1_Symbol { get; private set; }

    /// <summary>
    /// A second name ID that only SMission has, using the same Symbol wrapping as the first.
    /// </summary>
    [XmlAttribute]
    public string mission_na_id2
    {
        get
        {
            return mission_na_id2_Symbol.GetStrSafe();
        }
        set
        {
            mission_na_id2_Symbol = new Symbol(value);
        }
    }

    [XmlIgnore] public Symbol mission_na_id2_Symbol { get; private set; }

    /// <summary>
    /// Start and end days are kept as plain ints, stored just as they appear in the XML.
    /// </summary>
    [XmlAttribute]
    public int mission_start_day { get; set; }

    [XmlAttribute]
    public int mission_end_day { get; set; }

    /// <summary>
    /// Slot 4 at index 3 is the first slot only SMission has. From here, each slot n is index n-1
    /// of the 18-slot arrays; for example, mission_target10 reads arMissionTarget[9].
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type4
    {
        get { return arMissionType[3]; }
        set { arMissionType[3] = value; }
    }

    [XmlAttribute]
    public int mission_target4
    {
        get { return arMissionTarget[3]; }
        set { arMissionTarget[3] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword4
    {
        get { return arMissionRewardType[3]; }
        set { arMissionRewardType[3] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate4
    {
        get { return arMissionRewardRate[3]; }
        set { arMissionRewardRate[3] = value; }
    }

    /// <summary>
    /// Slot 5 at index 4 of each array.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type5
    {
        get { return arMissionType[4]; }
        set { arMissionType[4] = value; }
    }

    [XmlAttribute]
    public int mission_target5
    {
        get { return arMissionTarget[4]; }
        set { arMissionTarget[4] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword5
    {
        get { return arMissionRewardType[4]; }
        set { arMissionRewardType[4] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate5
    {
        get { return arMissionRewardRate[4]; }
        set { arMissionRewardRate[4] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type6
    {
        get { return arMissionType[5]; }
        set { arMissionType[5] = value; }
    }

    [XmlAttribute]
    public int mission_target6
    {
        get { return arMissionTarget[5]; }
        set { arMissionTarget[5] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword6
    {
        get { return arMissionRewardType[5]; }
        set { arMissionRewardType[5] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate6
    {
        get { return arMissionRewardRate[5]; }
        set { arMissionRewardRate[5] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type7
    {
        get { return arMissionType[6]; }
        set { arMissionType[6] = value; }
    }

    [XmlAttribute]
    public int mission_target7
    {
        get { return arMissionTarget[6]; }
        set { arMissionTarget[6] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword7
    {
        get { return arMissionRewardType[6]; }
        set { arMissionRewardType[6] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate7
    {
        get { return arMissionRewardRate[6]; }
        set { arMissionRewardRate[6] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type8
    {
        get { return arMissionType[7]; }
        set { arMissionType[7] = value; }
    }

    [XmlAttribute]
    public int mission_target8
    {
        get { return arMissionTarget[7]; }
        set { arMissionTarget[7] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword8
    {
        get { return arMissionRewardType[7]; }
        set { arMissionRewardType[7] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate8
    {
        get { return arMissionRewardRate[7]; }
        set { arMissionRewardRate[7] = value; }
    }

    /// <summary>
    /// Slot 9 at index 8 of each array.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type9
    {
        get { return arMissionType[8]; }
        set { arMissionType[8] = value; }
    }

    [XmlAttribute]
    public int mission_target9
    {
        get { return arMissionTarget[8]; }
        set { arMissionTarget[8] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword9
    {
        get { return arMissionRewardType[8]; }
        set { arMissionRewardType[8] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate9
    {
        get { return arMissionRewardRate[8]; }
        set { arMissionRewardRate[8] = value; }
    }

    /// <summary>
    /// Slot 10 at index 9 of each array.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type10
    {
        get { return arMissionType[9]; }
        set { arMissionType[9] = value; }
    }

    [XmlAttribute]
    public int mission_target10
    {
        get { return arMissionTarget[9]; }
        set { arMissionTarget[9] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword10
    {
        get { return arMissionRewardType[9]; }
        set { arMissionRewardType[9] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate10
    {
        get { return arMissionRewardRate[9]; }
        set { arMissionRewardRate[9] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type11
    {
        get { return arMissionType[10]; }
        set { arMissionType[10] = value; }
    }

    [XmlAttribute]
    public int mission_target11
    {
        get { return arMissionTarget[10]; }
        set { arMissionTarget[10] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword11
    {
        get { return arMissionRewardType[10]; }
        set { arMissionRewardType[10] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate11
    {
        get { return arMissionRewardRate[10]; }
        set { arMissionRewardRate[10] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type12
    {
        get { return arMissionType[11]; }
        set { arMissionType[11] = value; }
    }

    [XmlAttribute]
    public int mission_target12
    {
        get { return arMissionTarget[11]; }
        set { arMissionTarget[11] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword12
    {
        get { return arMissionRewardType[11]; }
        set { arMissionRewardType[11] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate12
    {
        get { return arMissionRewardRate[11]; }
        set { arMissionRewardRate[11] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type13
    {
        get { return arMissionType[12]; }
        set { arMissionType[12] = value; }
    }

    [XmlAttribute]
    public int mission_target13
    {
        get { return arMissionTarget[12]; }
        set { arMissionTarget[12] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword13
    {
        get { return arMissionRewardType[12]; }
        set { arMissionRewardType[12] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate13
    {
        get { return arMissionRewardRate[12]; }
        set { arMissionRewardRate[12] = value; }
    }

    /// <summary>
    /// Slot 14 at index 13 of each array.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type14
    {
        get { return arMissionType[13]; }
        set { arMissionType[13] = value; }
    }

    [XmlAttribute]
    public int mission_target14
    {
        get { return arMissionTarget[13]; }
        set { arMissionTarget[13] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword14
    {
        get { return arMissionRewardType[13]; }
        set { arMissionRewardType[13] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate14
    {
        get { return arMissionRewardRate[13]; }
        set { arMissionRewardRate[13] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type15
    {
        get { return arMissionType[14]; }
        set { arMissionType[14] = value; }
    }

    [XmlAttribute]
    public int mission_target15
    {
        get { return arMissionTarget[14]; }
        set { arMissionTarget[14] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword15
    {
        get { return arMissionRewardType[14]; }
        set { arMissionRewardType[14] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate15
    {
        get { return arMissionRewardRate[14]; }
        set { arMissionRewardRate[14] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type16
    {
        get { return arMissionType[15]; }
        set { arMissionType[15] = value; }
    }

    [XmlAttribute]
    public int mission_target16
    {
        get { return arMissionTarget[15]; }
        set { arMissionTarget[15] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword16
    {
        get { return arMissionRewardType[15]; }
        set { arMissionRewardType[15] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate16
    {
        get { return arMissionRewardRate[15]; }
        set { arMissionRewardRate[15] = value; }
    }

    [XmlAttribute]
    public eMissionType mission_type17
    {
        get { return arMissionType[16]; }
        set { arMissionType[16] = value; }
    }

    [XmlAttribute]
    public int mission_target17
    {
        get { return arMissionTarget[16]; }
        set { arMissionTarget[16] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword17
    {
        get { return arMissionRewardType[16]; }
        set { arMissionRewardType[16] = value; }
    }

    [XmlAttribute]
    public int mission_rewordrate17
    {
        get { return arMissionRewardRate[16]; }
        set { arMissionRewardRate[16] = value; }
    }

    /// <summary>
    /// Slot 18 at index 17, the last index of the arrays the constructor allocates. A further slot
    /// would need larger arrays there as well as new properties.
    /// </summary>
    [XmlAttribute]
    public eMissionType mission_type18
    {
        get { return arMissionType[17]; }
        set { arMissionType[17] = value; }
    }

    [XmlAttribute]
    public int mission_target18
    {
        get { return arMissionTarget[17]; }
        set { arMissionTarget[17] = value; }
    }

    [XmlAttribute]
    public eMissionRewardType mission_reword18
    {
        get { return arMissionRewardType[17]; }
        set { arMissionRewardType[17] = value; }
    }

    /// <summary>
    /// The last reward rate, held at index 17 of arMissionRewardRate.
    /// </summary>
    [XmlAttribute]
    public int mission_rewordrate18
    {
        get { return arMissionRewardRate[17]; }
        set { arMissionRewardRate[17] = value; }
    }

    /// <summary>
    /// Hides Mission.mission_sponser_info in the same way that mission_id is hidden, and keeps its
    /// own Symbol.
    /// </summary>
    [XmlAttribute]
    public string mission_sponser_info
    {
        get
        {
            return mission_sponser_info_Symbol.GetStrSafe();
        }
        set
        {
            mission_sponser_info_Symbol = new Symbol(value);
        }
    }

    [XmlIgnore] public Symbol mission_sponser_info_Symbol { get; private set; }

    /// <summary>
    /// Also a hiding redeclaration, so the base mission_manager stays a separate value.
    /// </summary>
    [XmlAttribute]
    public int mission_manager { get; set; }

    /// <summary>
    /// SMission lists IData&lt;int&gt; again, so the interface's Key maps to this property and
    /// returns SMission's own mission_id, even though Mission also implements Key.
    /// </summary>
    public int Key
    {
        get { return mission_id; }
    }
}
