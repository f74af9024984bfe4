using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>NGワードマスターのクラス	</summary> 
public class Prohibits : IDataList<Prohibit, string>
{
  /// <summary>データリスト</summary>
  [XmlElement("Prohibit")]
  public List<Prohibit> DataList { get; set; }
}

/// <summary>NGワードマスターのクラス	</summary>
public class Prohibit : IData<string>
{
    /// <summary>NGワードのインデックス	section:任意</summary>
    /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
    [XmlAttribute]
  public int Prohibit_ID { get; set; }

  /// <summary>NGワード	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string Prohibit_Word { get; set; }

  //--------------

  /// <summary>NGワードのインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public string Key { get { return Prohibit_Word; } }
}
