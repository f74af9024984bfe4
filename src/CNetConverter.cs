/*
 * Converts between marshalled structs and raw byte arrays through temporary unmanaged memory.
 * WriteFields writes boxed values to a BinaryWriter, choosing the encoding from each value's
 * runtime type. Small helpers copy bytes, copy arrays, log bytes as hex and report marshalled
 * sizes.
 */
using System.Runtime.InteropServices;
using System;
using System.IO;

public class CNetConverter
{
	public static byte[] ObjectToByteArray(object ShmStruct, int? size = null)
	{
		// A size smaller than the marshalled size returns only the leading bytes: a 12-byte struct
		// with size 8 gives its first 8 bytes. The buffer uses the larger of the two sizes, so
		// StructureToPtr always has room for the whole struct.
		int len = size == null ? Marshal.SizeOf(ShmStruct) : size.Value;

		IntPtr ptr = Marshal.AllocHGlobal(Math.Max(len, Marshal.SizeOf(ShmStruct)));

		// fDeleteOld is false because the freshly allocated buffer holds no earlier structure to
		// release.
		Marshal.StructureToPtr(ShmStruct, ptr, false);

		byte[] rawdata = new byte[len];

		Marshal.Copy(ptr, rawdata, 0, len);

		Marshal.FreeHGlobal(ptr);

		return rawdata;
	}


	public static byte[] SByteToByte(sbyte[] SByteArray)
	{
		byte[] rawData = new byte[SByteArray.Length];

		for (int i = 0; i < SByteArray.Length; i++)
		{
			rawData[i] = (byte)SByteArray[i];
		}

		return rawData;
	}

	/// <summary>
	/// Copies len bytes, starting at nStartIndex, into unmanaged memory and rebuilds a T from them.
	/// RawData must hold at least nStartIndex + len bytes: a 16-byte struct read at index 4 needs
	/// 20 bytes, or Marshal.Copy throws.
	/// </summary>
	public static T ByteArrayToObject<T>(byte[] RawData, int nStartIndex = 0, int? size = null)
	{
		int len = size == null ? Marshal.SizeOf(typeof(T)) : size.Value;


		IntPtr ptr = Marshal.AllocHGlobal(len);

		Marshal.Copy(RawData, nStartIndex, ptr, len);

		object retobj = Marshal.PtrToStructure(ptr, typeof(T));

		Marshal.FreeHGlobal(ptr);

		return (T)retobj;
	}

	/// <summary>
	/// Does the same as the generic overload but takes the type at run time and returns the result
	/// boxed.
	/// </summary>
	public static object ByteArrayToObject(byte[] RawData, Type type, int nStartIndex = 0, int? size = null)
	{
		int len = size == null ? Marshal.SizeOf(type) : size.Value;

		IntPtr ptr = Marshal.AllocHGlobal(len);

		Marshal.Copy(RawData, nStartIndex, ptr, len);

		object retobj = Marshal.PtrToStructure(ptr, type);

		Marshal.FreeHGlobal(ptr);

		return retobj;
	}

	public static void WriteFields(BinaryWriter bw, params object[] fields)
	{
		foreach (object f in fields)
			WriteField(bw, f);
	}

	/// <summary>
	/// Only an exact type match counts. Bool is written as one byte, 1 or 0. Byte arrays and
	/// numeric arrays are written element by element with no length prefix, so the reader must
	/// already know the count. Team and MsgBase write themselves. Any other type writes nothing and
	/// is only logged, and a null field throws at GetType.
	/// </summary>
	public static void WriteField(BinaryWriter bw, object field)
	{
		Type type = field.GetType();

		if (type.Equals(typeof(Int32)))
			bw.Write((int)field);
		else if (type.Equals(typeof(UInt32)))
			bw.Write((uint)field);
		else if (type.Equals(typeof(Int64)))
			bw.Write((long)field);
		else if (type.Equals(typeof(UInt64)))
			bw.Write((ulong)field);
		else if (type.Equals(typeof(UInt16)))
			bw.Write((ushort)field);
		else if (type.Equals(typeof(Boolean)))
			bw.Write((bool)field ? (byte)1 : (byte)0);
		else if (type.Equals(typeof(sbyte)))
			bw.Write((sbyte)field);
		else if (type.Equals(typeof(byte)))
			bw.Write((byte)field);
		else if (type.Equals(typeof(byte[])))
			bw.Write((byte[])field);
		else if(type.Equals(typeof(Int32[])))
		{
			Int32[] arrFields = (Int32[]) field;
			for(int i = 0; i< arrFields.Length; i++)
			{
				bw.Write(arrFields[i]);
			}
		}
		else if(type.Equals(typeof(Int64[])))
		{
			Int64[] arrFields = (Int64[]) field;
			for(int i = 0; i< arrFields.Length; i++)
			{
				bw.Write(arrFields[i]);
			}
		}
		else if(type.Equals(typeof(UInt64[])))
		{
			UInt64[] arrFields = (UInt64[]) field;
			for(int i = 0; i< arrFields.Length; i++)
			{
				bw.Write(arrFields[i]);
			}
		}
		else if(type.Equals(typeof(UInt16[])))
		{
			UInt16[] arrFields = (UInt16[]) field;
			for(int i = 0; i< arrFields.Length; i++)
			{
				bw.Write(arrFields[i]);
			}
		}
		else if (type.Equals(typeof (Team)))
						((Team)field).WriteArray (bw);
		else if (type.Equals(typeof (MsgBase)))
						((MsgBase)field).WriteArray (bw);
		else
			UnityEngine.Debug.Log("WriteERROR!!! "+ type.ToString());
	}

	/// <summary>
	/// size is an end index, not a count. With st 2 and size 5, bytes 2 to 4 are logged as six hex
	/// characters after "5/".
	/// </summary>
	public static void LogBytes(byte[] sb, int st , int size)
	{
		string test = string.Empty;

		for (int i = st; i < size; i++)
		{
			test += sb[i].ToString("x2");
		}
		UnityEngine.Debug.Log(size + "/" + test);
	}

	/// <summary>
	/// Copies the first size bytes from the start of the source to the start of the destination.
	/// </summary>
	public static void ByteCopy(byte[] SourceByte, byte[] DestByte, int size)
	{
		Buffer.BlockCopy(SourceByte, 0, DestByte, 0, size);
	}

	/// <summary>
	/// Copies DstArray.Length elements, so SrcArray must be at least that long. Any extra source
	/// elements are ignored.
	/// </summary>
	public static void ArrayMemCopy<T>(T[] SrcArray, T[] DstArray)
	{
		for (int i = 0; i < DstArray.Length; i ++)
		{
			DstArray[i] = SrcArray[i];
		}
	}

	/// <summary>
	/// Gets the size.
	/// </summary>
	/// <returns>The size.</returns>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static int GetSize<T>()
	{
		return Marshal.SizeOf(typeof(T));
	}

	public static int GetSize(Type type)
	{
		return Marshal.SizeOf(type);
	}
}
