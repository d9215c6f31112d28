/*
 * Decodes the team statistics packet: a signature byte followed by twelve 32-bit integers, giving
 * the score, key-task time and accuracy of each of four teams in turn. ReadBuffer moves an offset
 * through the buffer in that order. SizeStruct gives the total length, and a buffer must be at
 * least that long. Init stores this total so that PacketSize can return it. Before Init runs,
 * PacketSize returns 0.
 */
using UnityEngine;

public struct TCommandStatPacketDate
{
    byte fSignature; // сигнатура 

    public int fCommandScore1;   // счет первой команды
    public int fCommandKT_Time1; // время выполнения ключевого задания первой команды (в миллисекундах)

    public int fCommandAccuracy1; // аккуратность первой команды

    public int fCommandScore2;   // счет второй команды
    public int fCommandKT_Time2; // время выполнения ключевого задания второй команды (в миллисекундах)

    public int fCommandAccuracy2; // аккуратность второй команды

    public int fCommandScore3;   // счет третей команды
    public int fCommandKT_Time3; // время выполнения ключевого задания третей команды (в миллисекундах)

    public int fCommandAccuracy3; // аккуратность третей команды

    public int fCommandScore4;   // счет четвертой команды
    public int fCommandKT_Time4; // время выполнения ключевого задания четвертой команды (в миллисекундах) 

    public int fCommandAccuracy4; // аккуратность четвертой команды
    
    /// <summary>
    /// Set only by Init.
    /// </summary>
    int fPaketSize;

    public int PacketSize
    {
        get
        {
            return fPaketSize;
        }
    }

    public int SizeStruct()
    {// размер структуры 
        // One byte plus twelve 4-byte ints gives 1 + 48 = 49 bytes.
        return System.Runtime.InteropServices.Marshal.SizeOf(fSignature) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore1) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time1) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy1) + 
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore2) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time2) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy2) + 
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore3) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time3) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy3) + 
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore4) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy1) +
            System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time4);  
    }

    public void Init()
    {
        fPaketSize = SizeStruct();
    }

    public void ReadBuffer(byte[] ABuffer)
    {
        int i = 0;

        // A buffer under 49 bytes is skipped without error, and every field keeps its earlier
        // value.
        if (ABuffer.Length >= SizeStruct())
        {
            fSignature = ABuffer[i];
            // Offsets advance by field size: team 1 is read at 1, 5 and 9, team 2 at 13, 17 and
            // 21, and so on up to team 4's accuracy at 45.
            i += System.Runtime.InteropServices.Marshal.SizeOf(fSignature);

            // BitConverter reads in the host machine's byte order, so the sender must use that
            // same order.
            fCommandScore1 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore1);
            fCommandKT_Time1 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time1);
            fCommandAccuracy1 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy1);

            fCommandScore2 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore2);
            fCommandKT_Time2 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time2);
            fCommandAccuracy2 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy2);

            
            fCommandScore3 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore3);
            fCommandKT_Time3 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time3);
            fCommandAccuracy3 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy3);

            fCommandScore4 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandScore4);
            fCommandKT_Time4 = System.BitConverter.ToInt32(ABuffer, i);
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandKT_Time4);
            fCommandAccuracy4 = System.BitConverter.ToInt32(ABuffer, i);
            // The final offset is 49, which equals SizeStruct, and i is not used after this.
            i += System.Runtime.InteropServices.Marshal.SizeOf(fCommandAccuracy4);
        }
    }
};
