using System;

/// <summary>
/// 게임서버와 주고받는 모든 바이트의 암호화.
/// Length-preserving stream XOR: each key byte comes from a constant key and a running byte count,
/// one count per direction. TCP splits the stream anywhere, so the state runs on across messages
/// and chunks; Init() (on every new socket) resets both directions. The game server uses the same
/// class the other way round: client Encrypt pairs with server Decrypt, server Encrypt with client Decrypt.
/// </summary>
public class Cipher
{
	static readonly byte[] c_Key = { 0x5A, 0x3C, 0x91, 0xE7, 0x28, 0xB4, 0x6D, 0x13 };

	uint m_nSendCount;	// Encrypt로 보낸 바이트 수
	uint m_nRecvCount;	// Decrypt로 받은 바이트 수

	public static Cipher Instance { get { return Singleton<Cipher>.Instance; } }

	public void Init()
	{
		m_nSendCount = 0;
		m_nRecvCount = 0;
	}

	/// <summary> 보낼 메시지 전체(헤더 포함)를 같은 길이의 새 배열로 암호화 </summary>
	public byte[] Encrypt(byte[] data)
	{
		return Xor(data, data.Length, 0, ref m_nSendCount);
	}

	/// <summary> buf[offset]부터 size 바이트를 복호화해 0부터 담은 새 배열로 돌려줌 </summary>
	public byte[] Decrypt(byte[] buf, int size, int offset)
	{
		return Xor(buf, size, offset, ref m_nRecvCount);
	}

	static byte[] Xor(byte[] src, int size, int offset, ref uint count)
	{
		byte[] result = new byte[size];
		for (int i = 0; i < size; i++, count++)
			result[i] = (byte)(src[offset + i] ^ c_Key[count % c_Key.Length] ^ (count * 7 + (count >> 3)));
		return result;
	}

	/// <summary>
	/// 암호화된 에셋은 풀지 않는다. The CDN serves plain "UnityWeb" bundles; an encrypted one is refused
	/// (the caller has logged its name as "Enc Text NAME" just before).
	/// </summary>
	public byte[] DecrpytAsset(byte[] bytes)
	{
		throw new NotSupportedException(string.Format("Encrypted asset refused ({0} bytes, not a plain UnityWeb bundle)", bytes.Length));
	}
}

public static class CipherExt
{
	/// <summary> "UnityWeb"으로 시작하지 않으면 암호화된 에셋 (Util.IsEncAsset) </summary>
	public static bool IsEncAsset(this byte[] bytes) { return Util.IsEncAsset(bytes); }
}
