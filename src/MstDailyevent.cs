using System;
using System.Xml.Serialization;
using System.Collections.Generic;


/// <summary>デイリーイベント報酬Aのデータのリスト 
/// <para>DailyeventAAdapterで使用</para>
/// </summary> 
public class DailyeventAs : IDataList<DailyeventA, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("DailyeventA")]
  public List<DailyeventA> DataList { get; set; }
}

/// <summary>デイリーイベント報酬Aのデータのクラスです<para>DailyeventAAdapterで使われてます</para></summary>
public class DailyeventA : Dailyevent
{ //読み込みのためだけのサブクラス
}
/// <summary>デイリーイベント報酬Bのデータのリスト 
/// <para>DailyeventBAdapterで使用</para>
/// </summary> 
public class DailyeventBs : IDataList<DailyeventB, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("DailyeventB")]
  public List<DailyeventB> DataList { get; set; }
}

/// <summary>デイリーイベント報酬Bのデータのクラスです<para>DailyeventBAdapterで使われてます</para></summary>
public class DailyeventB : Dailyevent
{ //読み込みのためだけのサブクラス
}

/// <summary>デイリーイベント報酬のリスト 
/// <para>VeventAdapterで使用</para>
/// </summary> 
public class Vevents : IDataList<Vevent, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Vevent")]
  public List<Vevent> DataList { get; set; }
}

/// <summary>デイリーイベント報酬のクラスです<para>VeventAdapterで使われてます</para></summary>
public class Vevent : Dailyevent    
{
  /// <summary>回数	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int count { get; set; }
}

/// <summary>デイリーイベント報酬のデータのクラスです<para>DailyeventAdapterで使われてます</para></summary>
public class Dailyevent : IData<int>
{
  /// <summary>データのインデックス	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Index { get; set; }

  /// <summary>報酬種別<para>(1: カード, 2:クレ, 3:コンテニュー</para><para>10: レッドストーン, 11:リーフ, 12:ウォーター, 13:イエロー, 14:ブルー</para>
  /// <para>15:ピンク, 16:パープル, 17:ホワイト</para>
  /// <para>20: 氏名入力,</para></summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eMissionRewardType Content { get; set; }

  /// <summary>報酬量	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Value { get; set; }

  /// <summary>乱数（開始値）	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Randam_Min { get; set; }

  /// <summary>乱数（最大値）	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Randam_Max { get; set; }

  //--------------

  /// <summary>データのインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return Index; } }
}
