/*
 * Converts between .NET Stream and the ForeSystem IStream interface, in both directions, by
 * handing each value to CIStreamWrap.
 */
using System;
using Dorlalix.P5.Interop.ForeSystem;
using System.Runtime.InteropServices;
using System.IO;

namespace Dorlalix.P5.Interop.Marshalers
{
	[Guid("DA4819C8-59C8-4b53-A1B6-5FAF6A7DD6A5"), ComVisible(false)]
	public class ForeIStreamMarshaler : TForeMarshaler<IStream, Stream>
	{

		public override IStream ManagedToFore(Stream managedObject)
		{
			IStream t = CIStreamWrap.n2f(managedObject);
			return t;
		}

		public override Stream ForeToManaged(IStream strObject)
		{
			Stream t = CIStreamWrap.f2n(strObject);
			return t;
		}

		/// <summary>
		/// The cookie is ignored, and every call returns a new marshaler.
		/// </summary>
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler t = new ForeIStreamMarshaler();
			return t;
		}

	}
}
