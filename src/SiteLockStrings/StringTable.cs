/*
 * Supplies every text constant that GFSiteLock uses from one byte array. The static constructor
 * transforms the array in place once. Each accessor then decodes its fixed UTF-8 slice on first
 * call and stores the result in DecodedCache, so later calls return the cached string.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace SiteLockStrings
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class StringTable
	{
		/// <summary>
		/// Holds all strings back to back with no separators; only the offset and length passed to
		/// Decode mark where each one ends.
		/// </summary>
		internal static byte[] EncodedBytes;

		/// <summary>
		/// One slot per accessor, indices 0 to 14, where null means not decoded yet.
		/// </summary>
		internal static string[] DecodedCache;

		/// <summary>
		/// Offset and length count bytes, not characters. If two threads decode the same slot at
		/// once, they both write equal text.
		/// </summary>
		private static string Decode(int index, int offset, int length)
		{
			string text = Encoding.UTF8.GetString(EncodedBytes, offset, length);
			DecodedCache[index] = text;
			return text;
		}

		/// <summary>
		/// The slices are contiguous: each offset is the previous offset plus its length (0+26=26,
		/// 26+9=35, up to 198+55=253, the array length). Changing one string's byte length
		/// therefore means shifting every later offset.
		/// </summary>
		public static string RedirectUrl()
		{
			return DecodedCache[0] ?? Decode(0, 0, 26);
		}

		public static string LocalHostName()
		{
			return DecodedCache[1] ?? Decode(1, 26, 9);
		}

		public static string NetworkHostPrimary()
		{
			return DecodedCache[2] ?? Decode(2, 35, 14);
		}

		public static string NetworkHostSecondary()
		{
			return DecodedCache[3] ?? Decode(3, 49, 14);
		}

		public static string NetworkHostTertiary()
		{
			return DecodedCache[4] ?? Decode(4, 63, 14);
		}

		public static string NetworkHostQuaternary()
		{
			return DecodedCache[5] ?? Decode(5, 77, 13);
		}

		public static string LockInitializedMessage()
		{
			return DecodedCache[6] ?? Decode(6, 90, 12);
		}

		public static string SiteLockBlockedMessage()
		{
			return DecodedCache[7] ?? Decode(7, 102, 12);
		}

		public static string HostPattern()
		{
			return DecodedCache[8] ?? Decode(8, 114, 43);
		}

		public static string HostGroupName()
		{
			return DecodedCache[9] ?? Decode(9, 157, 8);
		}

		public static string HostSeparator()
		{
			return DecodedCache[10] ?? Decode(10, 165, 1);
		}

		public static string OverlayObjectName()
		{
			return DecodedCache[11] ?? Decode(11, 166, 6);
		}

		public static string PanelObjectName()
		{
			return DecodedCache[12] ?? Decode(12, 172, 5);
		}

		public static string ButtonLabel()
		{
			return DecodedCache[13] ?? Decode(13, 177, 21);
		}

		public static string MessageText()
		{
			return DecodedCache[14] ?? Decode(14, 198, 55);
		}

		static StringTable()
		{
			DecodedCache = new string[15];
			EncodedBytes = new byte[253]
			{
				194, 223, 220, 217, 221, 149, 131, 130, 213, 212,
				215, 143, 193, 198, 201, 192, 220, 215, 217, 203,
				219, 145, 223, 210, 223, 156, 220, 222, 213, 214,
				216, 221, 229, 248, 252, 238, 239, 226, 233, 254,
				228, 239, 225, 243, 227, 169, 231, 234, 247, 252,
				249, 244, 251, 236, 250, 241, 243, 225, 245, 191,
				249, 229, 243, 242, 139, 134, 141, 154, 136, 131,
				141, 159, 135, 205, 142, 132, 146, 128, 133, 136,
				159, 157, 148, 152, 140, 154, 210, 158, 157, 158,
				183, 183, 214, 132, 157, 129, 175, 235, 164, 166,
				173, 164, 185, 163, 169, 173, 175, 182, 168, 231,
				172, 170, 169, 175, 134, 241, 130, 168, 247, 244,
				232, 252, 255, 249, 233, 235, 188, 186, 89, 95,
				70, 72, 67, 74, 18, 118, 124, 12, 125, 10,
				25, 14, 12, 26, 6, 75, 87, 75, 74, 1,
				6, 97, 86, 24, 25, 14, 25, 95, 91, 70,
				126, 101, 105, 100, 107, 33, 79, 108, 108, 117,
				97, 114, 86, 102, 106, 96, 118, 75, 116, 120,
				103, 63, 115, 115, 50, 84, 113, 124, 115, 81,
				120, 116, 24, 14, 70, 10, 1, 2, 59, 44,
				48, 45, 41, 47, 33, 70, 110, 49, 18, 18,
				11, 89, 9, 26, 30, 14, 27, 7, 21, 81,
				31, 4, 84, 27, 37, 63, 104, 40, 34, 35,
				35, 58, 39, 39, 96, 53, 41, 103, 44, 42,
				41, 47, 120, 45, 54, 54, 47, 125, 53, 50,
				61, 52, 120
			};
			for (int i = 0; i < EncodedBytes.Length; i++)
			{
				// Byte XOR int gives int, and int XOR the uint constant widens to long. The byte
				// cast keeps only the low eight bits, so since i stays below 256, each byte is
				// XORed with i ^ 0xAA.
				EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 0xFFFFFFAA);
			}
		}
	}
}
