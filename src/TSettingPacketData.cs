using System;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

/// <summary>
/// The packet has a fixed layout of 1+4+1+1+1+1+4+510 = 523 bytes, read in the order shown in
/// ReadBuffer.
/// </summary>
public struct TSettingPacketData {
	private byte fSignature;		// Символ идентификации пакета

	public int fNumberLanguageGame;	// Номер языка выбранного в Backslash-е
	public byte fUrlflag;			// Флаг использования сслылки
	public byte fTimerFlag;			// Флаг использование таймера при игре
	public byte fLastGameStatFlag;	// Флаг использования окна последней статистики игры
	public byte fActiveCamera;		// Активная камера на экране разделенным на четверти
	public int fTimeChangePlayerBlock; // Текущая активная камера крупным квадратом

	public string fFullURL;			// Преобразованная ссылка
	private byte[] fBuffURL;		// Буфер ссылки 255*2 = 510

	private int fPaketSize;			// Размер пакета

	public int PacketSize {
		get { return fPaketSize; }
	}

	public void Init() {
		fBuffURL = new byte[510];
		fPaketSize = SizeStruct();
	}

	/// <summary>
	/// This throws if Init has not created fBuffURL first.
	/// </summary>
	public int SizeStruct() {
		return (Marshal.SizeOf(fSignature) +
				Marshal.SizeOf(fNumberLanguageGame) +
				Marshal.SizeOf(fUrlflag) +
				Marshal.SizeOf(fTimerFlag) +
				Marshal.SizeOf(fLastGameStatFlag) +
				Marshal.SizeOf(fActiveCamera) +
				Marshal.SizeOf(fTimeChangePlayerBlock) +
				fBuffURL.Length*Marshal.SizeOf(fBuffURL[0]));
	}

	public void ReadBuffer(byte[] ABuffer) {
		Int32  aPtr = 0;
		Int32  ePtr = 0;

		if (ABuffer.Length >= SizeStruct()) {
			fSignature = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fSignature);

			// Four-byte fields are read whole, in the machine byte order, as in the other packets.
			fNumberLanguageGame = BitConverter.ToInt32(ABuffer, aPtr);
			aPtr += Marshal.SizeOf(fNumberLanguageGame);
			fUrlflag = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fUrlflag);
			fTimerFlag = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fTimerFlag);
			fLastGameStatFlag = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fLastGameStatFlag);
			fActiveCamera = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fActiveCamera);
			fTimeChangePlayerBlock = BitConverter.ToInt32(ABuffer, aPtr);
			aPtr += Marshal.SizeOf(fTimeChangePlayerBlock);

			Array.ConstrainedCopy(ABuffer, aPtr, fBuffURL, 0, fBuffURL.Length*Marshal.SizeOf(fBuffURL[0]));
			fFullURL = string.Empty;
			ePtr = 0;
			// The URL is UTF-16 text of up to 255 characters; a character whose low byte is 0xFF
			// ends it before the text is appended.
			for (int i = 0; i<fBuffURL.Length/2; i++) {
				String s = System.Text.Encoding.Unicode.GetString(fBuffURL, ePtr, 2);
				if (fBuffURL[ePtr] == 0xFF) {
					break; // Если найден конец возможного текста то выходим из цикла
				}
				fFullURL += s;
				ePtr += 2;
			}
			aPtr += fBuffURL.Length*Marshal.SizeOf(fBuffURL[0]);
		}
	}
}
