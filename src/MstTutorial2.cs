using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>初クエストクリア時のチュートリアルデータのリスト 
/// <para>Tutorial2Adapterで使用</para>
/// </summary> 
public class Tutorial2s : IDataList<Tutorial2, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Tutorial2")]
  public List<Tutorial2> DataList { get; set; }
}

/// <summary>チュートリアルデータのクラスです<para>Tutorial2Adapterで使われてます</para></summary>
public class Tutorial2 : Tutorial
{ //読み込みのためだけのサブクラス
}
