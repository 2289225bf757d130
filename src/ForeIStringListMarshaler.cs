using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Маршалер для IStringList Dorlalix.P5.Interop.ForeCollections.IStringList
	///  Dorlalix.P5.Interop.ForeCollections.IStringList -> System.Collections.Generic.IList&lt;string&gt;; 
	///  System.Collections.Generic.IList&lt;string&gt; -> Dorlalix.P5.Interop.ForeCollections.IStringList
	/// </summary>
	public class ForeIStringListMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeCollections.IStringList, IList<string>>
	{
		// Выполняет конвертирование .NET класса ... в Fore класс ...     
		public override Dorlalix.P5.Interop.ForeCollections.IStringList ManagedToFore(IList<string> managedObject)
		{
			Dorlalix.P5.Interop.ForeCollections.IStringList Result = default(Dorlalix.P5.Interop.ForeCollections.IStringList);

			// A list that is not also a non-generic IList will fail in the adapter-based range
			// operations.
			Result = new Cn2fStringListWrap(managedObject);

			return Result;
		}
		
		// Выполняет конвертирование Fore класса ... .NET класс ...
		public override IList<string> ForeToManaged(Dorlalix.P5.Interop.ForeCollections.IStringList strObject)
		{
			IList<string> Result = null;

			// The result is a live view, so writes reach the native list.
			Result = new Cf2nStringListWrap(strObject);

			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			Result = new ForeIStringListMarshaler();

			return Result;
		} // GetInstance   
	}
}
