/*
 * Skill is one XML row of skill data: name, description and effect-text keys held as Symbols, a
 * type, cost, cooldown and success values, two condition slots and five effect slots. The numbered
 * condition and effect attributes read and write elements of SkSkConditionInfoList and
 * SkEffectInfoList, so loading the XML fills those arrays. GetDescStr fetches the description text
 * through DBManager and fills placeholders {0} to {4} with effect values that NumValCalculator
 * computes for the given card and skill levels. Key returns Sk_ID.
 */
using System;
using System.Xml.Serialization;

[Serializable()]
public class Skill : IData<int>
{
    /// <summary>
    /// Both condition entries are created up front so the numbered setters can write into them
    /// during loading; index N-1 backs Sk_conditionN and Sk_condition_valueN.
    /// </summary>
    public SkConditionInfo[] SkSkConditionInfoList = new SkConditionInfo[]{new SkConditionInfo(), new SkConditionInfo()};
    /// <summary>
    /// Five effect entries, index N-1 backing Sk_EffectN and its value and growth attributes,
    /// matching the five effect indexes GetDescStr passes to NumValCalculator.
    /// </summary>
    public SkEffectInfo[] SkEffectInfoList = new SkEffectInfo[]{new SkEffectInfo(), new SkEffectInfo(), new SkEffectInfo(), new SkEffectInfo(), new SkEffectInfo()};
  
    #region プロパティ
    [XmlAttribute]
    public int Sk_ID { get; set; }

    [XmlAttribute()]
    public string Sk_na_id
    {
        // Only the Symbol is stored; GetStrSafe gives back its string form on each read.
        get { return Sk_na_id_Symbol.GetStrSafe(); }
        set { Sk_na_id_Symbol = new Symbol(value); }
    }

    /// <summary>
    /// Set only through Sk_na_id's setter; XmlIgnore keeps it out of the XML.
    /// </summary>
    [XmlIgnore] public Symbol Sk_na_id_Symbol { get; private set; }

    [XmlAttribute()]
    public string Sk_de_id
    {
        get { return Sk_de_id_Symbol.GetStrSafe(); }
        set { Sk_de_id_Symbol = new Symbol(value); }
    }

    /// <summary>
    /// This Symbol is the key GetDescStr passes to DBManager.Instance.GetText to get the format
    /// string.
    /// </summary>
    [XmlIgnore] public Symbol Sk_de_id_Symbol { get; private set; }

    [XmlAttribute]
    public eSkType Sk_Type { get; set; }

    /// <summary>
    /// Display form of Sk_Type: the enum name passed through UIUtil.ConvertToTitleCase on each
    /// read; having no setter, it is not written to XML.
    /// </summary>
    public string Sk_TypeStr { get { return UIUtil.ConvertToTitleCase(Sk_Type.ToString()); } }

    [XmlAttribute]
    public int Sk_Max_Level { get; set; }

    [XmlAttribute]
    public int Sk_Cool { get; set; }

    [XmlAttribute]
    public float Sk_Use_Stamina { get; set; }

    [XmlAttribute]
    public float Sk_Cool_Growth { get; set; }

    /// <summary>基礎発動率</summary>
    [XmlAttribute]
    public float Sk_Success_Per { get; set; }

    [XmlAttribute]
    public float Sk_Success_Per_Growth { get; set; }

    [XmlAttribute]
    public int Sk_sustainment_time { get; set; }

	/// <summary>
    /// fixedtime 一定時間
    /// oncemore  チアガール用
    /// exthpvalue エクストラヒロイン　ＨＰ吸収量
    /// なしの場合は0
    /// </summary>
    [XmlAttribute]
    public int Sk_skill_buffeffect { get; set; }

    /// <summary>
    /// value 数値
    /// percent 割合
    /// なしの場合は0
    /// </summary>
    [XmlAttribute]
    public int Sk_skill_addon { get; set; }

    /// <summary>
    /// Sk_skill_addonのMax値
    /// </summary>
    [XmlAttribute]
    public int Sk_addon_max { get; set; }

    [XmlAttribute]
    public int Sk_Target_Section { get; set; }

    [XmlAttribute]
    public eSkConditionPos Sk_codition_Position { get; set; }

    /// <summary>
    /// Condition 1 lives in SkSkConditionInfoList[0]; this property and Sk_condition_value1
    /// together fill that one entry.
    /// </summary>
    [XmlAttribute]
    public int Sk_condition1 
    {
        get { return SkSkConditionInfoList[0].Sk_condition; }
        set { SkSkConditionInfoList[0].Sk_condition = value; }
    }

    [XmlAttribute]
    public int Sk_condition_value1 
    {
        get { return SkSkConditionInfoList[0].Sk_condition_value; }
        set { SkSkConditionInfoList[0].Sk_condition_value = value; }
    }

    /// <summary>
    /// Condition 2 uses SkSkConditionInfoList[1] in the same way.
    /// </summary>
    [XmlAttribute]
    public int Sk_condition2
    {
        get { return SkSkConditionInfoList[1].Sk_condition; }
        set { SkSkConditionInfoList[1].Sk_condition = value; }
    }

    [XmlAttribute]
    public int Sk_condition_value2 
    {
        get { return SkSkConditionInfoList[1].Sk_condition_value; }
        set { SkSkConditionInfoList[1].Sk_condition_value = value; }
    }

    /// <summary>
    /// Effect 1 is four attributes on SkEffectInfoList[0]: effect id, base value, level growth and
    /// card growth; effect N uses index N-1 the same way.
    /// </summary>
    [XmlAttribute]
    public int Sk_Effect1
    {
        get { return SkEffectInfoList[0].Sk_Effect; }
        set { SkEffectInfoList[0].Sk_Effect = value; }
    }

    [XmlAttribute] 
    public float Sk_Effect_value1
    {
        get { return SkEffectInfoList[0].Sk_Effect_Value; }
        set { SkEffectInfoList[0].Sk_Effect_Value = value; }
    }

    [XmlAttribute]
    public float Sk_Level_Growth1
    {
        get { return SkEffectInfoList[0].Sk_Level_Growth; } 
        set { SkEffectInfoList[0].Sk_Level_Growth = value; } 
    }

    [XmlAttribute]
    public float Sk_Card_Growth1
    {
        get { return SkEffectInfoList[0].Sk_Card_Growth; }
        set { SkEffectInfoList[0].Sk_Card_Growth = value; }
    }

    [XmlAttribute]
    public int Sk_Effect2
    {
        get { return SkEffectInfoList[1].Sk_Effect; }
        set { SkEffectInfoList[1].Sk_Effect = value; }
    }

    [XmlAttribute]
    public float Sk_Effect_value2
    {
        get { return SkEffectInfoList[1].Sk_Effect_Value; }
        set { SkEffectInfoList[1].Sk_Effect_Value = value; }
    }

    [XmlAttribute]
    public float Sk_Level_Growth2
    {
        get { return SkEffectInfoList[1].Sk_Level_Growth; }
        set { SkEffectInfoList[1].Sk_Level_Growth = value; }
    }

    [XmlAttribute]
    public float Sk_Card_Growth2
    {
        get { return SkEffectInfoList[1].Sk_Card_Growth; }
        set { SkEffectInfoList[1].Sk_Card_Growth = value; }
    }

    [XmlAttribute]
    public int Sk_Effect3
    {
        get { return SkEffectInfoList[2].Sk_Effect; }
        set { SkEffectInfoList[2].Sk_Effect = value; }
    }

    [XmlAttribute]
    public float Sk_Effect_value3
    {
        get { return SkEffectInfoList[2].Sk_Effect_Value; }
        set { SkEffectInfoList[2].Sk_Effect_Value = value; }
    }

    [XmlAttribute]
    public float Sk_Level_Growth3
    {
        get { return SkEffectInfoList[2].Sk_Level_Growth; }
        set { SkEffectInfoList[2].Sk_Level_Growth = value; }
    }

    [XmlAttribute]
    public float Sk_Card_Growth3
    {
        get { return SkEffectInfoList[2].Sk_Card_Growth; }
        set { SkEffectInfoList[2].Sk_Card_Growth = value; }
    }

    [XmlAttribute]
    public int Sk_Effect4
    {
        get { return SkEffectInfoList[3].Sk_Effect; }
        set { SkEffectInfoList[3].Sk_Effect = value; }
    }

    [XmlAttribute]
    public float Sk_Effect_value4
    {
        get { return SkEffectInfoList[3].Sk_Effect_Value; }
        set { SkEffectInfoList[3].Sk_Effect_Value = value; }
    }

    [XmlAttribute]
    public float Sk_Level_Growth4
    {
        get { return SkEffectInfoList[3].Sk_Level_Growth; }
        set { SkEffectInfoList[3].Sk_Level_Growth = value; }
    }

    [XmlAttribute]
    public float Sk_Card_Growth4
    {
        get { return SkEffectInfoList[3].Sk_Card_Growth; }
        set { SkEffectInfoList[3].Sk_Card_Growth = value; }
    }

    /// <summary>
    /// Effect 5 is the last slot; a sixth effect would need a longer SkEffectInfoList, new
    /// attributes and another argument in GetDescStr.
    /// </summary>
    [XmlAttribute]
    public int Sk_Effect5
    {
        get { return SkEffectInfoList[4].Sk_Effect; }
        set { SkEffectInfoList[4].Sk_Effect = value; }
    }

    [XmlAttribute]
    public float Sk_Effect_value5
    {
        get { return SkEffectInfoList[4].Sk_Effect_Value; }
        set { SkEffectInfoList[4].Sk_Effect_Value = value; }
    }

    [XmlAttribute]
    public float Sk_Level_Growth5
    {
        get { return SkEffectInfoList[4].Sk_Level_Growth; }
        set { SkEffectInfoList[4].Sk_Level_Growth = value; }
    }

    [XmlAttribute]
    public float Sk_Card_Growth5
    {
        get { return SkEffectInfoList[4].Sk_Card_Growth; }
        set { SkEffectInfoList[4].Sk_Card_Growth = value; }
    }

    /// <summary>
    /// A plain string attribute, unlike the Symbol-backed text keys.
    /// </summary>
    [XmlAttribute]
    public string Sk_effect_type { get; set; }

    [XmlAttribute]
    public int Sk_effect_bg_type { get; set; }

    [XmlAttribute]
    public string Sk_icon { get; set; }

    [XmlAttribute()]
    public string Sk_effect_text
    {
        // The effect text key round-trips through its Symbol the same way as the name and
        // description keys.
        get { return Sk_effect_text_Symbol.GetStrSafe(); }
        set { Sk_effect_text_Symbol = new Symbol(value); }
    }

    [XmlIgnore] public Symbol Sk_effect_text_Symbol { get; private set; }
    #endregion

    #region IData members
    /// <summary>
    /// Key is Sk_ID, used for lookup by id through IData&lt;int&gt;.
    /// </summary>
    public int Key { get { return Sk_ID; } }
    #endregion

    /// <summary>
    /// Formats the text for Sk_de_id_Symbol with five effect values, one per effect slot 0 to 4,
    /// each from NumValCalculator.CalcSkillEffectValue(this, index, cardLv, skLv). Both levels
    /// default to 1. Placeholders the text does not use are ignored, but a text containing {5} or
    /// higher makes String.Format throw FormatException.
    /// </summary>
    public string GetDescStr(int cardLv = 1, int skLv = 1)
    {
        return String.Format(DBManager.Instance.GetText(Sk_de_id_Symbol),
            NumValCalculator.CalcSkillEffectValue(this, 0, cardLv, skLv),
            NumValCalculator.CalcSkillEffectValue(this, 1, cardLv, skLv),
            NumValCalculator.CalcSkillEffectValue(this, 2, cardLv, skLv),
            NumValCalculator.CalcSkillEffectValue(this, 3, cardLv, skLv),
            NumValCalculator.CalcSkillEffectValue(this, 4, cardLv, skLv));
    }
}
