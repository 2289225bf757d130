/*
 * Converts between .NET Stream and the ForeIO IIOStream interface, in both directions, by handing
 * each value to CIOStreamWrap.
 */
using System;
using Dorlalix.P5.Interop.ForeIO;
using System.Runtime.InteropServices;
using System.IO;

namespace Dorlalix.P5.Interop.Marshalers
{
	[Guid("D1022795-971F-4ef6-AF6E-DE51FC18E5A6"), ComVisible(false)]
	public class ForeIOStreamMarshaler : TForeMarshaler<IIOStream, Stream>
	{

		public override IIOStream ManagedToFore(Stream managedObject)
		{
			IIOStream t = CIOStreamWrap.n2f(managedObject);
			return t;
		}

		public override Stream ForeToManaged(IIOStream strObject)
		{
			Stream t = CIOStreamWrap.f2n(strObject);
			return t;
		}

		/// <summary>
		/// The cookie is ignored, and every call returns a new marshaler.
		/// </summary>
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler t = new ForeIOStreamMarshaler();
			return t;
		}
	}
}
