using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Маршалер для IStringMap Dorlalix.P5.Interop.ForeCollections.IStringMap
	///  Dorlalix.P5.Interop.ForeCollections.IStringMap -> System.Collections.Generic.IDictionary&lt;string, string&gt;; 
	///  System.Collections.Generic.IDictionary&lt;string, string&gt; -> Dorlalix.P5.Interop.ForeCollections.IStringMap
	/// </summary>
	public class ForeIStringMapMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeCollections.IStringMap, IDictionary<string, string>>
	{
		// Выполняет конвертирование .NET класса ... в Fore класс ...     
		public override Dorlalix.P5.Interop.ForeCollections.IStringMap ManagedToFore(IDictionary<string,string> managedObject)
		{
			Dorlalix.P5.Interop.ForeCollections.IStringMap Result = default(Dorlalix.P5.Interop.ForeCollections.IStringMap);
			
			// The cast requires the dictionary to implement the non-generic IDictionary as well,
			// as Dictionary<string, string> does; otherwise it throws InvalidCastException.
			Result = new Cn2fStringMapWrap((IDictionary)managedObject);
			
			return Result;
		}
		
		// Выполняет конвертирование Fore класса ... .NET класс ...
		public override System.Collections.Generic.IDictionary<string, string> ForeToManaged(Dorlalix.P5.Interop.ForeCollections.IStringMap strObject)
		{
			System.Collections.Generic.IDictionary<string, string> Result = null;

			Result = new Cf2nStringMapWrap(strObject);

			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			Result = new ForeIStringMapMarshaler();

			return Result;
		} // GetInstance   
	}
}
