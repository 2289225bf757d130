using System.IO;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Маршалер для IIOStreamSys Dorlalix.P5.Interop.ForeSystem.IIOStreamSys
	///  Dorlalix.P5.Interop.ForeSystem.IIOStreamSys -> System.IO.Stream; 
	///  System.IO.Stream -> Dorlalix.P5.Interop.ForeSystem.IIOStreamSys
	/// </summary>
	public class ForeIOStreamSysMarshaler : TForeMarshaler<Dorlalix.P5.Interop.ForeSystem.IIOStreamSys, System.IO.Stream>
	{
		// Выполняет конвертирование .NET класса ... в Fore класс ...     
		public override Dorlalix.P5.Interop.ForeSystem.IIOStreamSys ManagedToFore(System.IO.Stream managedObject)
		{
			Dorlalix.P5.Interop.ForeSystem.IIOStreamSys Result = default(Dorlalix.P5.Interop.ForeSystem.IIOStreamSys);

			// n2f turns a .NET stream into the native interface; f2n below does the reverse.
			Result = CIOStreamSysWrap.n2f(managedObject);

			return Result;
		}

		// Выполняет конвертирование Fore класса ... .NET класс ...
		public override System.IO.Stream ForeToManaged(Dorlalix.P5.Interop.ForeSystem.IIOStreamSys strObject)
		{
			System.IO.Stream Result = null;

			Result = CIOStreamSysWrap.f2n(strObject);

			return Result;
		}

		// Вызывается неуправляемым кодом, возвращает объект маршалера   
		public static ICustomMarshaler GetInstance(string cookie)
		{
			ICustomMarshaler Result = null;

			// A new instance on each request; the cookie is not used.
			Result = new ForeIOStreamSysMarshaler();

			return Result;
		} // GetInstance   
	}
}
