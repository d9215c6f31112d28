/*
 * Reads a two-byte ping packet, a signature byte then a game-state byte; Init stores that size in
 * PacketSize.
 */
using System.Runtime.InteropServices;

public struct TPingPacketData
{


    private byte fSignature;
    public byte fStateGame;
    private int fPaketSize;

    public int PacketSize
    {
        get { return fPaketSize; }
    }

    public void Init()
    {
        fPaketSize = SizeStruct();
    }

    public int SizeStruct()
    {
        return Marshal.SizeOf(fSignature) +
                    Marshal.SizeOf(fStateGame);

    }

    public void ReadBuffer(byte[] ABuffer)
    {
        int iOffset = 0;
        // Buffers under two bytes leave both fields unchanged; any later bytes are ignored.
        if (ABuffer.Length >= SizeStruct()) {
            fSignature = ABuffer[iOffset];
            iOffset = iOffset + Marshal.SizeOf(fSignature);
            fStateGame = ABuffer[iOffset];
            iOffset = iOffset + Marshal.SizeOf(fStateGame);
        }
    }
}
