using System;
using System.Collections.Generic;

/// <summary>
/// The wire form of one op, both ways: [int32 length][int32 op][data], little endian, where
/// length counts the data bytes only. An op without data has length 0.
/// </summary>
public static class OpFrame
{
	public const int HeaderSize = 8;

	public static byte[] Encode(int op, byte[] data)
	{
		int length = data == null ? 0 : data.Length;
		var frame = new byte[HeaderSize + length];
		WriteInt32(frame, 0, length);
		WriteInt32(frame, 4, op);
		if (length > 0) {
			Buffer.BlockCopy(data, 0, frame, HeaderSize, length);
		}
		return frame;
	}

	static void WriteInt32(byte[] buffer, int offset, int value)
	{
		buffer[offset] = (byte)value;
		buffer[offset + 1] = (byte)(value >> 8);
		buffer[offset + 2] = (byte)(value >> 16);
		buffer[offset + 3] = (byte)(value >> 24);
	}

	internal static int ReadInt32(List<byte> buffer, int offset)
	{
		return buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24);
	}
}

/// <summary>
/// Collects received bytes and hands out whole frames. Bytes may arrive split or joined in any
/// way; a frame is only returned once all of its data is there.
/// </summary>
public class OpFrameReader
{
	readonly List<byte> pending = new List<byte>();

	/// <summary>
	/// Copies the bytes, so the caller may reuse its buffer at once.
	/// </summary>
	public void Append(byte[] buffer, int offset, int count)
	{
		for (int i = 0; i < count; i++) {
			pending.Add(buffer[offset + i]);
		}
	}

	/// <summary>
	/// data is null for a frame of length 0.
	/// </summary>
	public bool TryRead(out int op, out byte[] data)
	{
		op = 0;
		data = null;
		if (pending.Count < OpFrame.HeaderSize) {
			return false;
		}

		int length = OpFrame.ReadInt32(pending, 0);
		if (pending.Count < OpFrame.HeaderSize + length) {
			return false;
		}

		op = OpFrame.ReadInt32(pending, 4);
		if (length > 0) {
			data = pending.GetRange(OpFrame.HeaderSize, length).ToArray();
		}
		pending.RemoveRange(0, OpFrame.HeaderSize + length);
		return true;
	}
}
