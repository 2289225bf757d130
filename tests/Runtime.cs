using System;
using System.Runtime.InteropServices;
using Xunit;

// ForeMarshalManager's first GetInstance is not locked, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dorlalix.P5.Interop.Marshalers.Tests
{
	/// <summary>
	/// Does what the runtime and the Fore side do with a marshaler that ForeMarshalManager
	/// registers: a pointer crosses, and the other side works on the object behind it.
	/// </summary>
	static class Runtime
	{
		public static ICustomMarshaler Marshaler<TFore>()
		{
			return ForeMarshalManager.GetInstance().GetMapCopy()[typeof(TFore).FullName].m_marshaler;
		}

		/// <summary>
		/// A .NET object handed to the Fore side.
		/// </summary>
		public static TFore ToFore<TFore>(object _Managed)
		{
			ICustomMarshaler Marshaler = Marshaler<TFore>();
			IntPtr Pointer = Marshaler.MarshalManagedToNative(_Managed);
			TFore Result = (TFore)Marshal.GetObjectForIUnknown(Pointer);
			Marshaler.CleanUpNativeData(Pointer);
			return Result;
		}

		/// <summary>
		/// A Fore object handed to .NET.
		/// </summary>
		public static TManaged ToManaged<TFore, TManaged>(object _Fore)
		{
			IntPtr Pointer = Marshal.GetComInterfaceForObject(_Fore, typeof(TFore));
			try
			{
				return (TManaged)Marshaler<TFore>().MarshalNativeToManaged(Pointer);
			}
			finally
			{
				Marshal.Release(Pointer);
			}
		}
	}
}
