using System;
using System.Text;
using System.Linq;

namespace MiroNix.modules.controller.basE91
{
	// *************************************************************
	// Modified AnyBit version based on basE91 v0.2.2 for C/C++
	//
	// Version 3
	//   - extended some functions to be able to "save" the last encoded or decoded value
	//     and go on with the encoding/decoding after reset.
	//   - Parameters changed from sbyte to byte
	// ******************************************************************
	
	// Compatibility-Notice: this is the basE91-Implementation for "AnyBit",
	// it works a little bit different to the original basE91 implementation
	// so in case of worry check which variant is used.
	
	
	public class BasE91
	{
		// *********************
		// Encode Over Bytes
		// *********************
		
		
		// *** current Variables for Encoding and Decoding ***
		private	int ebq;
		/// <summary>
		/// The encoder and decoder keep their bit buffers between calls, so a stream can be fed in
		/// chunks. Call encEnd or decEnd to flush the buffer and reset it.
		/// </summary>
		private	int en;
		private	int dbq;
		private	int dn;
		private int dv;
		
		// Default SBytes for encoding and decoding (from former import could be changed in Constructor)
		public	readonly sbyte[] enctab;
		
		private readonly sbyte[] dectab;
		
		
		// ***********************
		// * Encoder/Decoder
		// ***********************
		
		public	int	encode(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
		{
			int numOut = 0;
			for (int i = 0; i < inputCount; i++)
			{
				// New bits are appended above the bits still pending; en counts how many are
				// pending.
				ebq |= input[inputOffset + i] << en;
				en += 8;
				
				// Once more than 13 bits are pending, one group of 13 or 14 bits becomes two
				// output characters.
				if ( en > 13 )
				{
					int ev = ebq & 8191;
					// Low 13-bit values up to 88 take a 14th bit, so ev stays below 91*91 = 8281.
					// The largest is 88 + 8192 = 8280. This keeps both output digits in the range
					// 0 to 90.
					if(ev > 88)
					{
						ebq >>= 13;
						en -= 13;
					}
					else
					{
						ev = ebq & 16383;
						ebq >>= 14;
						en -= 14;
					}
					
					// The low digit is written first; decode relies on this order.
					output[outputOffset + (numOut++)] = (byte)enctab[ev % 91];
					output[outputOffset + (numOut++)] = (byte)enctab[ev / 91];
				}
			}
			return numOut;
		}
		
		/// <summary>
		/// Writes the 1 or 2 characters for the leftover bits and resets the encoder. The output
		/// needs room for 2 bytes.
		/// </summary>
		public	int encEnd(byte[] output, int outputOffset)
		{
			int numOut = 0;
			
			if (en > 0)
			{
				output[outputOffset + (numOut++)] = (byte)enctab[ebq % 91];
				
				// en > 7 is insufficient but it was chosen for compatibility with old versions
				
				if ( en > 7 || ebq > 90 )
					output[outputOffset + (numOut++)] = (byte)enctab[ebq / 91];
			}
			
			encReset();
			
			return numOut;
		}
		
		public	void	encReset()
		{
			// reset encoding index
			ebq = 0;
			en = 0;
		}
		
		// decoding
		public	int decode(sbyte[] ib, int n, sbyte[] ob)
		{
			int numOut = 0;
			for (int i = 0; i < n; i++)
			{
				// Bytes that are not in the table are skipped, so line breaks or spaces in the
				// input are ignored.
				if (dectab[(byte)ib[i]] == -1)
					continue;
				// A dv of -1 means no first digit is pending. Characters are always paired as low
				// digit, then high digit.
				if (dv == -1)
					dv = dectab[(byte)ib[i]];
				else
				{
					dv += dectab[(byte)ib[i]]*91;
					dbq |= dv << dn;
					// The same 13/14 rule as the encoder decides how many bits the pair carries.
					dn += (dv&8191) > 88 ? 13 : 14;
					// Bytes are emitted while at least 8 bits are available; the rest wait for the
					// next pair.
					do
					{
						ob[(numOut++)] = (sbyte)dbq;
						dbq >>= 8;
						dn -= 8;
					} while (dn > 7);
					dv = -1;
				}
			}
			return numOut;
		}
		
		public	int decEnd(sbyte[] ob)
		{
			int numOut = 0;
			
			// A single leftover digit supplies the final partial byte.
			if (dv!=-1)
				ob[(numOut++)] = (sbyte)(dbq | dv << dn);
			
			// reset for continued use
			decReset();
			
			return numOut;
		}
		
		public	void decReset()
		{
			// reset decoding index
			dbq = 0;
			dn = 0;
			dv = -1;
		}
		
		
		// *************
		// * Constructor
		// ************
		public BasE91()
		{
			// The encode table must hold 91 distinct ASCII characters; decoding indexes it by
			// character value.
			string h_Converter = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!#$%&()*+,./:;<=>?@[]^_`{|}~\"";// Table for 91  *> String
			enctab = Array.ConvertAll( System.Text.Encoding.ASCII.GetBytes(h_Converter), x => (sbyte)x );
			
			// Table for byte  *> 91  /*  should always be an string.Lenght larger 90 or encoding wont work */
			dectab = new sbyte[256];
			// Every byte maps to -1 unless it is in the table, and decode skips those bytes.
			int i;
			for (i=0; i<256; i++)
				dectab[i] = -1;
			for (i=0; i<91; i++)
				dectab[enctab[i]] = (sbyte)i;
			
			// Reset
			encReset();
			// Both directions start empty, with dv set to -1.
			decReset();
		}
	}
}
