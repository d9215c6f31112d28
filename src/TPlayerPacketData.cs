/*
 * Parses one player packet from a byte buffer in fixed order: signature, command byte, player ID,
 * a 40-byte UTF-16 name, command number, state and twelve 32-bit statistics, 99 bytes in all. Init
 * must run first, since it sizes the name and statistic arrays that ReadBuffer, SizeStruct and
 * Assign use. ReadBuffer maps the command byte to a TCommandType and the name bytes to fFullName.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public struct TPlayerPacketData
{
    /// <summary>
    /// Zero until Init sets it to 12.
    /// </summary>
    private int PLAYER_PARAMS_COUNT ;

    private byte fSignature;
    public byte fBuffCmd;
    public byte fBuffPlayerID;
    public TCommandType fFullCmd;
    private byte[] fBuffName;
    public string fFullName;
    public int fCommandaN;


    public int fState;

    private int[] fStatisticParams;

    private int fPaketSize;

    /// <summary>
    /// Index 0 to 11 after Init; TMyPlayerList ranks players by index 0.
    /// </summary>
    public int GetStatisticParams(int ParamIndex)
    {
        return fStatisticParams[ParamIndex];
    }

    public void SetStatisticParams(int ParamIndex, int Val)
    {
        fStatisticParams[ParamIndex] = Val;

    }

    public int StatisticParamCount
    {
        get { return fStatisticParams.Length; }
    }


    public int PacketSize
    {
        get { return fPaketSize; }
    }

    public void Init()
    {
        fBuffName = new byte[40];
        fFullName = String.Empty;
        fFullCmd = TCommandType.None;
        PLAYER_PARAMS_COUNT  = 12;

        fStatisticParams = new int[PLAYER_PARAMS_COUNT];
        for (int Index = 0; Index < PLAYER_PARAMS_COUNT; Index++) {
            SetStatisticParams(Index, 0);
        }
        fPaketSize = SizeStruct();

    }

    /// <summary>
    /// Copies array elements into this instance's own arrays, so both must be initialized with the
    /// same lengths; the packet size is not copied.
    /// </summary>
    public void Assign(TPlayerPacketData APlayerPacketData)
    {
        fSignature = APlayerPacketData.fSignature;
        fBuffCmd = APlayerPacketData.fBuffCmd;
        fBuffPlayerID = APlayerPacketData.fBuffPlayerID;
        fFullCmd = APlayerPacketData.fFullCmd;
        for (int Index = 0; Index < APlayerPacketData.fBuffName.Length; Index++) {
            fBuffName[Index] = APlayerPacketData.fBuffName[Index];
        }

        fFullName = APlayerPacketData.fFullName;
        fCommandaN = APlayerPacketData.fCommandaN;

        for (int Index = 0; Index < APlayerPacketData.fStatisticParams.Length; Index++) {
            fStatisticParams[Index] = APlayerPacketData.fStatisticParams[Index];
        }
        fState = APlayerPacketData.fState;
    }

    /// <summary>
    /// After Init: 1 + 1 + 1 + 40 + 4 + 4 + 12 × 4 = 99 bytes.
    /// </summary>
    public int SizeStruct()
    {
        return Marshal.SizeOf(fSignature) +
                    Marshal.SizeOf(fBuffCmd) +
                    Marshal.SizeOf(fBuffPlayerID) +
                    (fBuffName.Length * Marshal.SizeOf(fBuffName[0])) +
                    Marshal.SizeOf(fCommandaN) +
                     Marshal.SizeOf(fState) +
                    (fStatisticParams.Length * Marshal.SizeOf(fStatisticParams[0]));

    }

    public void ReadBuffer(byte[] ABuffer)
    {
        int iOffset = 0;
        // A shorter buffer leaves every field unchanged; a longer one is read only up to its first
        // 99 bytes. Integers come from BitConverter, so they are read in the machine's byte order.
        if (ABuffer.Length >= SizeStruct()) {
            fSignature = ABuffer[iOffset];
            iOffset = iOffset + Marshal.SizeOf(fSignature);
            fBuffCmd = ABuffer[iOffset];
            // 1 means Add, 2 means Del, any other value None.
            if (fBuffCmd == 1)
                fFullCmd = TCommandType.Add;
            else if (fBuffCmd == 2)
                fFullCmd = TCommandType.Del;
            else
                fFullCmd = TCommandType.None;
            iOffset = iOffset + Marshal.SizeOf(fBuffCmd);
            fBuffPlayerID = ABuffer[iOffset];
            iOffset = iOffset + Marshal.SizeOf(fBuffPlayerID);
            Array.ConstrainedCopy(ABuffer, iOffset, fBuffName, 0, fBuffName.Length * Marshal.SizeOf(fBuffName[0]));
            fFullName = String.Empty;

            int Pos = 0;
            // Little-endian UTF-16, two bytes a unit; a unit whose first byte is 255 ends the name.
            // The units are decoded together, so a surrogate pair stays one character.
            for (int i= 0;i < fBuffName.Length / 2 ; i++)
            {
                // Pos counts bytes; with no end marker all 40 bytes, 20 units, are decoded.
                // Example: 42 00 6F 00 FF FF gives Pos 4 and the name "Bo".
                if (fBuffName[Pos] == 255) {
                    break;

                }
                Pos += 2;
            }
            fFullName = Encoding.Unicode.GetString(fBuffName, 0, Pos);
            // An empty name falls back to the player ID in decimal, so ID 7 gives "7".
            if (fFullName == String.Empty)
            {
                fFullName = fBuffPlayerID.ToString();
            }

            iOffset = iOffset + (fBuffName.Length * Marshal.SizeOf(fBuffName[0]));
            // The command number starts at byte 43, the state at 47 and the statistics at 51.
            fCommandaN = BitConverter.ToInt32(ABuffer, iOffset);
            iOffset = iOffset + Marshal.SizeOf(fCommandaN);

            fState = BitConverter.ToInt32(ABuffer, iOffset);
            iOffset = iOffset + Marshal.SizeOf(fState);

            for (int Index = 0; Index < PLAYER_PARAMS_COUNT; Index++) {
                int iVal = BitConverter.ToInt32(ABuffer, iOffset);
                SetStatisticParams(Index, iVal);
                iOffset = iOffset + Marshal.SizeOf(iVal);
            }


        }
    }
}
