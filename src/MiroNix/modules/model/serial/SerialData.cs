/*
 * One chunk of serial bytes tagged as transmitted or received. ToString formats it as two aligned
 * lines: the printable characters, then the hex values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace MiroNix.modules.model.serial
{
    internal class SerialData
    {
        private bool b_Tx;
        private List<byte> h_ByteData;


        public SerialData(bool Tx)
        {
            b_Tx = Tx;
            h_ByteData = new List<byte>();
        }


        public void add(IEnumerable<byte> h_Bytes)
        {
            h_ByteData.AddRange(h_Bytes);
        }


        /// <summary>
        /// Copies Count bytes starting at StartIndex; a Count of 0 adds nothing.
        /// </summary>
        public void add(byte[] Buffer, int StartIndex, int Count)
        {
            for (int i_ = 0; i_ < Count; i_++)
            {
                h_ByteData.Add(Buffer[StartIndex + i_]);
            }
        }

        
        public override string ToString()
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            // Sizes the builder for about two three-character columns per byte plus the prefix and
            // the newline.
            StringBuilder h_SB = new StringBuilder(h_ByteData.Count * 3 * 2 + 4 + 2);
            h_SB.Append(Tx ? "Tx: " : "Rx: ");

            // Each byte gets a three-character column: two spaces and then its character. After
            // the four-character prefix, this puts each character under the second digit of its "
            // XX" hex column. For example, bytes 0x41 and 0x0A give "Rx:   A   " above "     41
            // 0A".
            byte[] Buffer = new byte[h_ByteData.Count * 3];
            for (int i_ = 0; i_ < h_ByteData.Count; i_++)
            {
                byte i_Byte = h_ByteData[i_];

                Buffer[i_ * 3] = (byte)' ';
                Buffer[i_ * 3 + 1] = (byte)' ';
                // Only printable ASCII, from space to tilde, is shown; any other byte shows as a
                // space.
                if (i_Byte >= ' ' && i_Byte <= '~')
                {
                    Buffer[i_ * 3 + 2] = i_Byte;
                }
                else
                {
                   Buffer[i_ * 3 + 2] = (byte)' '; 
                }
            }
            h_SB.Append(encoding.GetString(Buffer));
            h_SB.Append(Environment.NewLine);
            h_SB.Append("    ");
            foreach (byte i_Byte in h_ByteData)
            {
                h_SB.Append(" ");
                h_SB.Append(i_Byte.ToString("X2"));
            }

            return h_SB.ToString();
        }


        public bool Tx
        {
            get
            {
                return b_Tx;
            }
        }
    }
}
