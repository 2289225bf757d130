using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Маршалер для StringList Dorlalix.P5.Interop.ForeCollections.StringList
	///  Dorlalix.P5.Interop.ForeCollections.StringList -> System.Collections.Generic.IList&lt;string&gt;; 
	///  System.Collections.Generic.IList&lt;string&gt; -> Dorlalix.P5.Interop.ForeCollections.StringList
	/// </summary>
	public class ForeStringListMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeCollections.StringList, IList<string>>
	{
		// Выполняет конвертирование .NET класса ... в Fore класс ...     
		public override Dorlalix.P5.Interop.ForeCollections.StringList ManagedToFore(IList<string> managedObject)
		{
			Dorlalix.P5.Interop.ForeCollections.StringList Result = default(Dorlalix.P5.Interop.ForeCollections.StringList);
			
			// Wraps the .NET list without copying; Sorted, Unique and LineBreak start out false on
			// every new wrapper.
			Result = new Cn2fStringListWrap(managedObject);
			
			return Result;
		}
		
		// Выполняет конвертирование Fore класса ... .NET класс ...
		public override IList<string> ForeToManaged(Dorlalix.P5.Interop.ForeCollections.StringList strObject)
		{
			IList<string> Result = null;

			// Changes made through the returned list go straight to the native list.
			Result = new Cf2nStringListWrap(strObject);
			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			Result = new ForeStringListMarshaler();

			return Result;
		} // GetInstance   
	}
}
