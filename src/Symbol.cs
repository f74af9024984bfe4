/*
 * Symbol wraps a string and caches its hash code each time Str is set, so comparisons can use the
 * stored integer. SymbolExt supplies null-safe readers that fall back to the undefined text and
 * its hash.
 */
using System;

//////////////////////////////////////////////////////////////////////////
// 심볼.
// - 문자열화돠는 심볼.
// - 문자열로 비교하는 것보다 심볼이 빠르다.
//////////////////////////////////////////////////////////////////////////
public class Symbol
{
	public const string	UndefinedStr	= "undefined";
	
	/// <summary>
	/// Starts with the undefined text, the same value GetStrSafe returns for a null Symbol.
	/// </summary>
	public Symbol()
	{
		Str			= UndefinedStr;
	}

	public Symbol( string str )
	{
		Str			= str;
	}

	public string Str
	{
		get			{ return m_Str; }
		// The hash is recomputed on every assignment, so HashCode always matches the current Str.
		set			{ m_Str = value; HashCode = m_Str.GetHashCode(); }
	}
	public int HashCode
	{
		get; private set;
	}

	public override string ToString()
	{
		return string.Format ("[Symbol: Str={0}, HashCode={1}]", Str, HashCode);
	}


	//////////////////////////////////////////////////////////////////////////
	
	private string		m_Str;
}


//////////////////////////////////////////////////////////////////////////
// Symbol 확장 메서드 
//////////////////////////////////////////////////////////////////////////
public static class SymbolExt
{
	public static string GetStrSafe( this Symbol sym )			{ return (null == sym) ? Symbol.UndefinedStr : sym.Str; }
	public static int GetHashCodeSafe( this Symbol sym )		{ return (null == sym) ? Symbol.UndefinedStr.GetHashCode() : sym.HashCode; }
}
