using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Маршалер для StringMap Dorlalix.P5.Interop.ForeCollections.StringMap
	///  Dorlalix.P5.Interop.ForeCollections.StringMap -> System.Collections.Generic.IDictionary&lt;string, string&gt;; 
	///  System.Collections.Generic.IDictionary&lt;string, string&gt; -> Dorlalix.P5.Interop.ForeCollections.StringMap
	/// </summary>
	public class ForeStringMapMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeCollections.StringMap, System.Collections.Generic.IDictionary<string, string>>
	{
		// Выполняет конвертирование .NET класса ... в Fore класс ...     
		public override Dorlalix.P5.Interop.ForeCollections.StringMap ManagedToFore(System.Collections.Generic.IDictionary<System.String,System.String> managedObject)
		{
			Dorlalix.P5.Interop.ForeCollections.StringMap Result = default(Dorlalix.P5.Interop.ForeCollections.StringMap);

			// Needs the non-generic IDictionary; a generic-only dictionary fails this cast.
			Result = new Cn2fStringMapWrap((IDictionary)managedObject);

			return Result;
		}
		
		// Выполняет конвертирование Fore класса ... .NET класс ...
		public override System.Collections.Generic.IDictionary<System.String,System.String> ForeToManaged(Dorlalix.P5.Interop.ForeCollections.StringMap strObject)
		{
			System.Collections.Generic.IDictionary<string, string> Result = null;

			// A live view: keys and values are read from the native map on each access.
			Result = new Cf2nStringMapWrap(strObject);

			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			Result = new ForeStringMapMarshaler();

			return Result;
		} // GetInstance   
	}
}
