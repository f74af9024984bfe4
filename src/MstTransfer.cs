using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>転生マスターのリスト 
/// <para>TransferAdapterで使用</para>
/// </summary> 
public class Transfers : IDataList<Transfer, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Transfer")]
  public List<Transfer> DataList { get; set; }
}

/// <summary>転生マスターのクラスです<para>TransferAdapterで使われてます</para></summary>
public class Transfer : IData<int>
{
  /// <summary>転生IDのインデックス	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Trans_ID { get; set; }

  /// <summary>転職対象カードID	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Trans_CardID { get; set; }

  /// <summary>転生希効率計算の倍率 /10	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Trans_Rate { get; set; }

  /// <summary>転生に必要な金額	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Trans_Price { get; set; }

  //--------------

  /// <summary>転生IDのインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return Trans_ID; } }
}
