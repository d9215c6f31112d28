/*
 * Decodes a fixed-size chat packet: one signature byte followed by a 200-byte UTF-16 text area,
 * which ReadBuffer turns into fFullChatText. Init must run before SizeStruct or ReadBuffer,
 * because both read the length of the text buffer that Init allocates.
 */
using UnityEngine;

public struct TChatPacketData
{
    byte fSignature; // сигнатура

    byte[] fBuffChatText;
    public string fFullChatText;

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
        fBuffChatText = new byte[200];
        fPaketSize = SizeStruct();
    }

    public int SizeStruct()
    {// размер структуры 
        // With the 200-byte text area this comes to 1 + 200 = 201 bytes.
        return System.Runtime.InteropServices.Marshal.SizeOf(fSignature) +
                (fBuffChatText.Length * System.Runtime.InteropServices.Marshal.SizeOf(fBuffChatText[0]));

    }

    public void ReadBuffer(byte[] ABuffer)
    {
        int i = 0;
        int j = 0;

        // A shorter buffer is ignored, and the previous text is kept.
        if (ABuffer.Length >= SizeStruct())
        {
            fSignature = ABuffer[i];
            i += System.Runtime.InteropServices.Marshal.SizeOf(fSignature);

            // прочитать текст чата
            System.Array.ConstrainedCopy(ABuffer, i, fBuffChatText, 0, fBuffChatText.Length * System.Runtime.InteropServices.Marshal.SizeOf(fBuffChatText[0]));
            fFullChatText = "";
            j = 0;
            string lText;
            // Each pass decodes one two-byte character, so at most 100 characters are read.
            for (int k = 0; k < (fBuffChatText.Length / 2); k++)
            {
                lText = System.Text.Encoding.Unicode.GetString(fBuffChatText, j, 2);
                // Reading stops at the first character whose low byte is 255, and that character
                // is not appended.
                if (fBuffChatText[j] == 255)
                    break;
                fFullChatText += lText;
                j += 2;
            };
           
            i += fBuffChatText.Length * System.Runtime.InteropServices.Marshal.SizeOf(fBuffChatText[0]);
        }
    }

};
