/*
 * Converts between the foreign IDictionary and System.Collections.IDictionary for custom
 * marshaling. ManagedToFore wraps a .NET dictionary in Cn2fDictionaryWrap, and ForeToManaged wraps
 * a foreign one in Cf2nDictionaryWrap; neither copies entries. TForeMarshaler supplies the COM
 * pointer handling around these two methods. GetInstance, the static entry that ICustomMarshaler
 * types provide, returns a new marshaler on each call and does not read cookie.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	public class ForeDictionaryMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeCollections.IDictionary, IDictionary>
	{
		// Выполняет конвертирование System.Collections.IDictionary в Dorlalix.P5.Interop.ForeCollections.IDictionary
		public override Dorlalix.P5.Interop.ForeCollections.IDictionary ManagedToFore(IDictionary managedObject)
		{
			Dorlalix.P5.Interop.ForeCollections.IDictionary Result = null;

			Result = new Cn2fDictionaryWrap(managedObject);

			return Result;
		}
		
		// Выполняет конвертирование Dorlalix.P5.Interop.ForeCollections.IDictionary в System.Collections.IDictionary
		public override IDictionary ForeToManaged(Dorlalix.P5.Interop.ForeCollections.IDictionary strObject)
		{
			IDictionary Result = null;

			Result = new Cf2nDictionaryWrap(strObject);

			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			Result = new ForeDictionaryMarshaler();

			return Result;
		} // GetInstance   
	}
}
