/*
 * Decodes the three-byte timer packet: signature, minutes, seconds. Init must run first so
 * PacketSize, which the socket parser uses as the packet length, holds 3; ReadBuffer leaves the
 * fields unchanged for a shorter buffer.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public struct TTimerPacketData {
	private byte fSignature;		// Символ идентификации пакета
	public byte fMin;				// Минуты
	public byte fSec;				// Секунды
	private int fPaketSize;			// Размер пакета

	public int PacketSize {
		get { return fPaketSize; }
	}

	public void Init() {
		fPaketSize = SizeStruct();
	}

	public int SizeStruct() {
		return (Marshal.SizeOf(fSignature) +
				Marshal.SizeOf(fMin) +
				Marshal.SizeOf(fSec));
	}

	public void ReadBuffer(byte[] ABuffer) {
		Int32  aPtr = 0;

		if (ABuffer.Length >= SizeStruct()) {
			fSignature = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fSignature);
			fMin = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fMin);
			fSec = ABuffer[aPtr];
			aPtr += Marshal.SizeOf(fSec);
		}
	}
}
