using System;
using System.Runtime.InteropServices;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// TFore - Тип Fore
	/// TManaged - тип .NET
	/// </summary>
	public abstract class TForeMarshaler<TFore, TManaged> : ICustomMarshaler
	{
		#region ICustomMarshaler
		// Метод должен вернуть COM объект предназначен для конвертирования управляемого объекта
		public abstract TFore ManagedToFore(TManaged managedObject);

		// Метод должен вернуть NET объект предназначен для конвертирования неуправляемого объекта
		public abstract TManaged ForeToManaged(TFore strObject);
		
		// Если данный метод возвращает значение отличное от -1 в CleanUpManagedData будет передан NULL
		public virtual int GetNativeDataSize()
		{
			int Result = 0;
			// -1 is the value ICustomMarshaler expects for reference types.
			Result = -1;
			return Result;
		}
		
		// Метод будет вызван после использования неуправляемого объекта. 
		public virtual void CleanUpManagedData(object ManagedObj)
		{
		}
		
		// Метод будет вызван после использования управляемого объекта.
		public virtual void CleanUpNativeData(IntPtr pNativeData)
		{
			// Releases the reference taken by GetComInterfaceForObject when marshalling to native
			// code.
			Marshal.Release(pNativeData);
		}
		
		// Метод конвертирует управляемый объект в неуправляемый 
		public virtual IntPtr MarshalManagedToNative ( object ManagedObj )
		{
			IntPtr Result = IntPtr.Zero;

			TManaged obj = (TManaged)ManagedObj;
			// A null managed object is rejected here, since null would otherwise reach
			// ManagedToFore.
			if (obj == null)
				throw new InvalidCastException();



			TFore foreObj = ManagedToFore(obj);

			Result = Marshal.GetComInterfaceForObject(foreObj, typeof(TFore));
			return Result;
		}
		
		// Конвертирует неуправляемый объект объект в управляемый
		public virtual object MarshalNativeToManaged(IntPtr pNativeData)
		{
			TFore foreObj;
			object Result = null;
			
			if (pNativeData == IntPtr.Zero)
				throw new ArgumentNullException("pNativeData");
			


			// Converts the IUnknown to its runtime-callable wrapper; a failed cast throws before
			// the null check is reached.
			Result = Marshal.GetObjectForIUnknown(pNativeData);
			foreObj = (TFore)Result;
			if (foreObj == null)
				throw new InvalidCastException();



			Result = ForeToManaged(foreObj);
			return Result;
		}
		#endregion // ICustomMarshaler

		// Зарегестрировать этот маршалер
		public void RegisterMarshaler()
		{
			ForeMarshalManager.RegisterMarshaler(typeof(TFore), typeof(TManaged), this);
		}

		[return : MarshalAsAttribute(UnmanagedType.U1)]
		public static bool isRegistred(TForeMarshaler<TFore, TManaged> marshaler)
		{
			// Always returns true, after registering as a side effect.
			marshaler.RegisterMarshaler();
			return true;
		}
	}
}
