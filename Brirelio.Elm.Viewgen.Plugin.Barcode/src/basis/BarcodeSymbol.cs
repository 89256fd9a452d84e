using System;
using System.Security.Cryptography;

namespace Brirelio.Elm.Viewgen.Plugin.Barcode.basis
{
	/// <summary>
	/// Identifies the barcodes of one record: all its symbols carry the same ID so a reader can put them
	/// together again.
	/// </summary>
	public class BarcodeID
	{
		private readonly byte[] id = RandomNumberGenerator.GetBytes(4);

		public byte[] Bytes => (byte[])id.Clone();

		public override string ToString()
		{
			return Convert.ToHexString(id);
		}
	}

	/// <summary>
	/// One barcode's content (control version 3): a 9-byte header ('B','C', version 3, symbol number, symbol
	/// count, the 4 ID bytes), then the data up to the end of the symbol.
	/// </summary>
	public class BarcodeSymbolV3
	{
		public const int HeaderLength = 9;

		public BarcodeSymbolV3(byte[] data, int barcodeNr, int count, BarcodeID barcodeId)
		{
			Data = new byte[HeaderLength + data.Length];
			Data[0] = (byte)'B';
			Data[1] = (byte)'C';
			Data[2] = 3;
			Data[3] = (byte)barcodeNr;
			Data[4] = (byte)count;
			Array.Copy(barcodeId.Bytes, 0, Data, 5, 4);
			Array.Copy(data, 0, Data, HeaderLength, data.Length);
		}

		/// <summary>Header and data, to be encoded byte for byte (Latin-1) in the symbol.</summary>
		public byte[] Data { get; }
	}
}
