/*
 * Checks ForeMarshalManager's registry and one marshaler's raw interop path. The first test reads
 * a copy of the registry, keyed by each Fore type's full name. It checks that each of the nine
 * Fore types maps to its own marshaler, and that registering a second marshaler for a type already
 * present leaves the first in place. The second test sends a collection to native and back through
 * ICustomMarshaler, then checks the input errors each direction throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using FC = Dorlalix.P5.Interop.ForeCollections;

namespace Dorlalix.P5.Interop.Marshalers.Tests
{
	public class ManagerTests
	{
		[Fact]
		public void GetInstance_RegistersOneMarshalerForEachForeType_TheFirstStanding()
		{
			// Each row pairs a Fore type with the marshaler class expected for it, and the loop
			// looks each row up by the type's FullName.
			Type[,] Expected = {
				{ typeof(FC.ICollection), typeof(ForeCollectionMarshaler) },
				{ typeof(FC.IDictionary), typeof(ForeDictionaryMarshaler) },
				{ typeof(FC.IStringList), typeof(ForeIStringListMarshaler) },
				{ typeof(FC.StringList), typeof(ForeStringListMarshaler) },
				{ typeof(FC.IStringMap), typeof(ForeIStringMapMarshaler) },
				{ typeof(FC.StringMap), typeof(ForeStringMapMarshaler) },
				{ typeof(ForeSystem.IIOStreamSys), typeof(ForeIOStreamSysMarshaler) },
				{ typeof(ForeIO.IIOStream), typeof(ForeIOStreamMarshaler) },
				{ typeof(ForeSystem.IStream), typeof(ForeIStreamMarshaler) } };
			IDictionary<string, ForeMarshalManager.Marshaler> Map = ForeMarshalManager.GetInstance().GetMapCopy();
			Assert.Equal(9, Map.Count);
			for (int i = 0; i < 9; i++)
			{
				Assert.Same(Expected[i, 0], Map[Expected[i, 0].FullName].m_foreType);
				Assert.IsType(Expected[i, 1], Map[Expected[i, 0].FullName].m_marshaler);
			}

			// IIOStreamSys already has a marshaler, so registering another for it, here with
			// Stream as the managed type, must not replace it; the same instance is expected
			// afterward.
			ICustomMarshaler First = Map[typeof(ForeSystem.IIOStreamSys).FullName].m_marshaler;
			ForeMarshalManager.RegisterMarshaler(typeof(ForeSystem.IIOStreamSys), typeof(Stream), new ForeIOStreamMarshaler());
			Assert.Same(First, ForeMarshalManager.GetInstance().GetMapCopy()[typeof(ForeSystem.IIOStreamSys).FullName].m_marshaler);
		}

		[Fact]
		public void MarshalingPath_RoundTripGivesAWorkingObject_AndChecksItsInput()
		{
			ICustomMarshaler Marshaler = ForeCollectionMarshaler.GetInstance(null);
			ArrayList Source = new ArrayList { 1, 2 };
			IntPtr Pointer = Marshaler.MarshalManagedToNative(Source);
			ICollection Back = (ICollection)Marshaler.MarshalNativeToManaged(Pointer);
			// The native data is cleaned up before Back is read, yet Back still works and shows
			// the item added to Source afterward, so it reads live from the source.
			Marshaler.CleanUpNativeData(Pointer);
			Source.Add(3);
			Assert.Equal(new object[] { 1, 2, 3 }, Back);

			// Both a null and a managed object that is no ICollection give InvalidCastException.
			Assert.Throws<InvalidCastException>(() => Marshaler.MarshalManagedToNative(null));
			Assert.Throws<InvalidCastException>(() => Marshaler.MarshalManagedToNative(new MemoryStream()));
			Assert.Throws<ArgumentNullException>(() => Marshaler.MarshalNativeToManaged(IntPtr.Zero));
			// A COM pointer to an object that implements only IIOStreamSys is rejected because it
			// is no Fore ICollection. Release then drops the reference that
			// GetComInterfaceForObject added.
			IntPtr Other = Marshal.GetComInterfaceForObject(new ForeSystemOnly(), typeof(ForeSystem.IIOStreamSys));
			Assert.Throws<InvalidCastException>(() => Marshaler.MarshalNativeToManaged(Other));
			Marshal.Release(Other);
		}
	}
}
