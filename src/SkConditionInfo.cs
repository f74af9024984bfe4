/*
 * Plain data holders for a skill condition and its value, and for a skill effect with its value
 * and level and card growth rates; their properties carry no XML attributes.
 */
using System.Xml.Serialization;

public class SkConditionInfo
{
    public int      Sk_condition                    { get; set; }
    public int      Sk_condition_value              { get; set; }
}

public class SkEffectInfo
{
    public int      Sk_Effect                       { get; set; }
    public float    Sk_Effect_Value                 { get; set; }
    public float    Sk_Level_Growth                 { get; set; }
    public float    Sk_Card_Growth                  { get; set; }
}
