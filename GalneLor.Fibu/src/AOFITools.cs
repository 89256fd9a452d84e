/*
 * Reads an account-plan document out of a password-protected ZIP archive by extracting the entry
 * "Kontenplan.xml" to a stream, rewinding it and deserializing it. Any failure is logged and
 * yields null, and the mouse cursor is reset on every path.
 */
using GalneLor.Global;
using System;
using System.Diagnostics;
using System.IO;

namespace GalneLor.Fibu
{
	public static class AOFITools
	{
		public static GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document GetKontenplanFromFibu(string pVerzeichnisUndDateiname)
		{
			GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document xmlXElem = null;

			try
			{
				// A null or empty path skips extraction and returns null.
				if(!string.IsNullOrEmpty(pVerzeichnisUndDateiname))
				{

					Stream? stream = AALGlobal.ZipExtractDateiWithPasswordToStream(pVerzeichnisUndDateiname, "Kontenplan.xml", "<ZIP_PASSWORD>");

					if (stream != null)
					{
						// Rewinds so deserialization reads from the first byte, whatever position
						// extraction left the stream at.
						stream.Seek(0, SeekOrigin.Begin);

						GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document document = new GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document();
						document = GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001.Document.Deserialize(stream);

						// The result is assigned only when deserialization produced a document;
						// otherwise null is returned.
						if (document != null)
						{
							xmlXElem = document;
						}
					}
				}
			}
			catch (Exception? exc)
			{
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), pDatumZeit: string.Empty);
			}
			finally
			{
				AALGlobal.SetMouseCursorToNull();
			}
			return xmlXElem;
		}
	}
}
