using System.Collections;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Маршалер для ICollection 
	///  ICollection -> System.Collections.ICollection
	///  System.Collections.ICollection -> ICollection
	/// </summary>
	public class ForeCollectionMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeCollections.ICollection, ICollection>
	{
		// Выполняет конвертирование System.Collections.ICollection в Dorlalix.P5.Interop.ForeCollections.ICollection
		public override Dorlalix.P5.Interop.ForeCollections.ICollection ManagedToFore(ICollection managedObject)
		{
			Dorlalix.P5.Interop.ForeCollections.ICollection Result = null;

			Result = new Cn2fCollectionWrap(managedObject);

			return Result;
		}

		// Выполняет конвертирование Dorlalix.P5.Interop.ForeCollections.ICollection в System.Collections.ICollection
		public override ICollection ForeToManaged(Dorlalix.P5.Interop.ForeCollections.ICollection strObject)
		{
			ICollection Result = null;

			Result = new Cf2nCollectionWrap(strObject);

			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			// A new marshaler on each request; the cookie is ignored. The other marshalers do the
			// same.
			Result = new ForeCollectionMarshaler();

			return Result;
		} // GetInstance   
	}
}
