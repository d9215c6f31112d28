using System;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

/// <summary>
/// The layout is 1 + 60 + 4×40 + 1 = 222 bytes: 30 UTF-16 characters of game type, 20 characters
/// for each team name, then one flag byte.
/// </summary>
public struct TServerPacketData {
	private byte fSignature;			// Символ идентификации пакета
	private byte[] fBuffTypeGameName;	// Буфер с текстом типа игры 60 байт
	public string fFullTypeGameName;	// С ним читаем модификацией кнопок
	private byte[] fBuffCommandName1;	// Буфер с текстом для первой команды 40 байт
	public string fFullCommandName1;	// С ним читаем название первой команды
	private byte[] fBuffCommandName2;	// Буфер с текстом для второй команды 40 байт
	public string fFullCommandName2;	// С ним читаем название второй команды
	private byte[] fBuffCommandName3;	// Буфер с текстом для третьей команды 40 байт
	public string fFullCommandName3;	// С ним читаем название третьей команды
	private byte[] fBuffCommandName4;	// Буфер с текстом для четвертой команды 40 байт
	public string fFullCommandName4;	// С ним читаем название четвертой команды
	public byte fPresence_KT_in_Game;	// Признак наличия КТ в игре
	private int fPaketSize;				// Размер пакета

	public int PacketSize {
		get { return fPaketSize; }
	}

	/// <summary>
	/// This must run before SizeStruct or ReadBuffer, because both use these arrays and would throw
	/// while they are null.
	/// </summary>
	public void Init() {
		fBuffTypeGameName = new byte[60];
		fBuffCommandName1 = new byte[40];
		fBuffCommandName2 = new byte[40];
		fBuffCommandName3 = new byte[40];
		fBuffCommandName4 = new byte[40];
		fPaketSize = SizeStruct();
	}

	public int SizeStruct() {
		return (Marshal.SizeOf(fSignature) +
				fBuffTypeGameName.Length*Marshal.SizeOf(fBuffTypeGameName[0]) +
				fBuffCommandName1.Length*Marshal.SizeOf(fBuffCommandName1[0]) +
				fBuffCommandName2.Length*Marshal.SizeOf(fBuffCommandName2[0]) +
				fBuffCommandName3.Length*Marshal.SizeOf(fBuffCommandName3[0]) +
				fBuffCommandName4.Length*Marshal.SizeOf(fBuffCommandName4[0]) +
				Marshal.SizeOf(fPresence_KT_in_Game));
	}

	/// <summary>
	/// Every text field is read in the same way: each two bytes form one UTF-16 character until one
	/// whose low byte is 0xFF. A 0x0000 pair is not treated as the end of the text and is appended.
	/// </summary>
	public void ReadBuffer(byte[] ABuffer) {
		int  aPtr = 0;
		int ePtr  = 0;

		// A buffer that is too short leaves the earlier strings and the flag unchanged.
		if (ABuffer.Length >= SizeStruct()) {
			fSignature = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fSignature);
			Array.ConstrainedCopy(ABuffer, aPtr, fBuffTypeGameName, 0, fBuffTypeGameName.Length*Marshal.SizeOf(fBuffTypeGameName[0]));
			fFullTypeGameName = string.Empty;
			ePtr = 0;
			for (int i = 0; i<fBuffTypeGameName.Length/2; i++) {
				String s = System.Text.Encoding.Unicode.GetString(fBuffTypeGameName, ePtr, 2);
				if (fBuffTypeGameName[ePtr] == 0xFF)
					break; // Если найден конец возможного текста то выходим из цикла
				fFullTypeGameName += s;
				ePtr += 2;
			}
			// The pointer always moves forward by the full field width, whether or not the text
			// ended early, so the fields stay at fixed offsets.
			aPtr += fBuffTypeGameName.Length*Marshal.SizeOf(fBuffTypeGameName[0]);
			Array.ConstrainedCopy(ABuffer, aPtr, fBuffCommandName1, 0, fBuffCommandName1.Length*Marshal.SizeOf(fBuffCommandName1[0]));
			fFullCommandName1 = string.Empty;
			ePtr = 0;
			for (int i = 0; i<fBuffCommandName1.Length/2; i++) {
				String s = System.Text.Encoding.Unicode.GetString(fBuffCommandName1, ePtr, 2);
				if (fBuffCommandName1[ePtr] == 0xFF)
					break; // Если найден конец возможного текста то выходим из цикла
				fFullCommandName1 += s;
				ePtr += 2;
			}
			aPtr += fBuffCommandName1.Length*Marshal.SizeOf(fBuffCommandName1[0]);
			Array.ConstrainedCopy(ABuffer, aPtr, fBuffCommandName2, 0, fBuffCommandName2.Length*Marshal.SizeOf(fBuffCommandName2[0]));
			fFullCommandName2 = string.Empty;
			ePtr = 0;
			for (int i = 0; i<fBuffCommandName2.Length/2; i++) {
				String s = System.Text.Encoding.Unicode.GetString(fBuffCommandName2, ePtr, 2);
				if (fBuffCommandName2[ePtr] == 0xFF)
					break; // Если найден конец возможного текста то выходим из цикла
				fFullCommandName2 += s;
				ePtr += 2;
			}
			aPtr += fBuffCommandName2.Length*Marshal.SizeOf(fBuffCommandName2[0]);
			Array.ConstrainedCopy(ABuffer, aPtr, fBuffCommandName3, 0, fBuffCommandName3.Length*Marshal.SizeOf(fBuffCommandName3[0]));
			fFullCommandName3 = string.Empty;
			ePtr = 0;
			for (int i = 0; i<fBuffCommandName3.Length/2; i++) {
				String s = System.Text.Encoding.Unicode.GetString(fBuffCommandName3, ePtr, 2);
				if (fBuffCommandName3[ePtr] == 0xFF)
					break; // Если найден конец возможного текста то выходим из цикла
				fFullCommandName3 += s;
				ePtr += 2;
			}
			aPtr += fBuffCommandName3.Length*Marshal.SizeOf(fBuffCommandName3[0]);
			Array.ConstrainedCopy(ABuffer, aPtr, fBuffCommandName4, 0, fBuffCommandName4.Length*Marshal.SizeOf(fBuffCommandName4[0]));
			fFullCommandName4 = string.Empty;
			ePtr = 0;
			for (int i = 0; i<fBuffCommandName4.Length/2; i++) {
				String s = System.Text.Encoding.Unicode.GetString(fBuffCommandName4, ePtr, 2);
				if (fBuffCommandName4[ePtr] == 0xFF)
					break; // Если найден конец возможного текста то выходим из цикла
				fFullCommandName4 += s;
				ePtr += 2;
			}
			aPtr += fBuffCommandName4.Length*Marshal.SizeOf(fBuffCommandName4[0]);
			fPresence_KT_in_Game = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fPresence_KT_in_Game);
		}
	}
}
