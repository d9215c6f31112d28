/*
 * Decodes the post-game statistics packet, which is six single bytes: a signature, one flag for
 * each coloured team (red, blue, green, yellow) and a team count. SizeStruct returns 6, the
 * smallest buffer ReadBuffer accepts, and Init caches that value for PacketSize. Each field is
 * copied straight from its byte, and no value is checked.
 */
using UnityEngine;


public struct TLastGameStatisticPacketDate
{
    byte fSignature;        // сигнатура

    public byte fRedCommandUsed; // использовал ли я команду Красные или нет
    public byte fBlueCommandUsed; // использовал ли я команду Синие или нет
    public byte fGreenCommandUsed; // использовал ли я команду Зеленые или нет
    public byte fYellowCommandUsed; // использовал ли я команду Желтые или нет

    /// <summary>
    /// Copied as a raw byte, so it can range from 0 to 255.
    /// </summary>
    public byte fCountCommands;

    int fPaketSize;

    public int PacketSize
    {
        get
        {
            return fPaketSize;
        }
    }

    public void Init()
    {
        fPaketSize = SizeStruct();
    }

    public int SizeStruct()
    {// размер структуры 
        return System.Runtime.InteropServices.Marshal.SizeOf(fSignature) +
            System.Runtime.InteropServices.Marshal.SizeOf(fRedCommandUsed) +
            System.Runtime.InteropServices.Marshal.SizeOf(fBlueCommandUsed) +
            System.Runtime.InteropServices.Marshal.SizeOf(fGreenCommandUsed) +
            System.Runtime.InteropServices.Marshal.SizeOf(fYellowCommandUsed) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCountCommands);
    }

    public void ReadBuffer(byte[] ABuffer)
    {
        int i = 0;

        // A buffer under 6 bytes leaves every field unchanged.
        if (ABuffer.Length >= SizeStruct())
        {
            fSignature = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fSignature);

            // The flags sit at offsets 1 to 4 in red, blue, green, yellow order, and the count
            // sits at offset 5.
            fRedCommandUsed = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fRedCommandUsed);
            fBlueCommandUsed = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fBlueCommandUsed);
            fGreenCommandUsed = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fGreenCommandUsed);
            fYellowCommandUsed = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fYellowCommandUsed);

            fCountCommands = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCountCommands);
        }
    }
};
