/*
 * Reads a resource laid out as a header and then a body. The header is a skipped boolean, an
 * encoded flag, a 16-bit length, that many masked bytes and a 4-byte key. The body is then passed
 * to another routine or copied unchanged into a rewound MemoryStream.
 */
using System.IO;

namespace SelvaVan.Core.Internal
{
	internal sealed class EmbeddedResourceReader
	{
		#region Methods

		public static MemoryStream ReadResource(Stream input)
		{
			BinaryReader reader = new BinaryReader(input);
			reader.ReadBoolean();
			bool isEncoded = reader.ReadBoolean();
			// An unsigned 16-bit read, so the masked block holds 0 to 65535 bytes.
			int length = reader.ReadUInt16();
			byte[] data = new byte[length];
			reader.Read(data, 0, length);
			byte[] key = new byte[4];
			reader.Read(key, 0, 4);
			for (int index = 0; index < length; index++)
			{
				// Each byte is XORed with the key byte at its index modulo 4, so byte 5 uses
				// key[1].
				data[index] = (byte)(data[index] ^ key[index % 4]);
			}
			new BinaryReader(new MemoryStream(data, false)).ReadString();
			MemoryStream output = new MemoryStream();
			if (isEncoded)
			{
				global::a.acd.yey(reader.BaseStream, output);
			}
			else
			{
				CopyStream(reader.BaseStream, output);
			}
			// Rewinds the stream so the caller reads the result from its start.
			output.Position = 0L;
			return output;
		}

		private static void CopyStream(Stream source, Stream destination)
		{
			byte[] buffer = new byte[4096];
			int read;
			while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
			{
				destination.Write(buffer, 0, read);
			}
		}

		#endregion
	}
}
