/*
 * Exercises the stream marshalers in both directions over MemoryStream data. A .NET stream is seen
 * from the Fore side as IIOStream, IIOStreamSys or IStream, and Fore streams are seen back as .NET
 * Streams. Each test edits through one view and checks the underlying bytes with Text, showing
 * that every wrapper writes through to the same storage. ForeIOStreamAndIStream stands for a
 * native stream offering both interfaces, and ForeSystemOnly for one that is no IIOStream and must
 * be refused. The last test pins the IStream members that throw on the Fore-side wrapper over a
 * .NET stream.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using ComTypes = System.Runtime.InteropServices.ComTypes;
using ForeIO = Dorlalix.P5.Interop.ForeIO;
using ForeSystem = Dorlalix.P5.Interop.ForeSystem;

namespace Dorlalix.P5.Interop.Marshalers.Tests
{
	/// <summary>
	/// A Fore stream that is only an IIOStreamSys.
	/// </summary>
	class ForeSystemOnly : ForeSystem.IIOStreamSys
	{
	}

	/// <summary>
	/// A Fore IIOStream that is also a System IStream, as a native stream can be; its own byte
	/// reads and writes throw, so what works went through the IStream.
	/// </summary>
	class ForeIOStreamAndIStream : CStream2IOStreamWrap, ComTypes.IStream
	{
		/// <summary>
		/// Wraps the same Stream object as the base class, so bytes sent through the IStream
		/// members land in the stream the IIOStream side reports on.
		/// </summary>
		private ComTypes.IStream m_IStream;

		public ForeIOStreamAndIStream(Stream _Stream) : base(_Stream)
		{
			m_IStream = new CStream2IStreamWrap(_Stream);
		}

		public override int ReadByte() { throw new NotSupportedException(); }
		public override void WriteByte(int h) { throw new NotSupportedException(); }
		/// <summary>
		/// Each explicit ComTypes.IStream member only forwards to m_IStream, and none touches the
		/// throwing byte methods above.
		/// </summary>
		void ComTypes.IStream.Read(byte[] b, int c, IntPtr r) { m_IStream.Read(b, c, r); }
		void ComTypes.IStream.Write(byte[] b, int c, IntPtr w) { m_IStream.Write(b, c, w); }
		void ComTypes.IStream.Seek(long o, int d, IntPtr p) { m_IStream.Seek(o, d, p); }
		void ComTypes.IStream.SetSize(long s) { m_IStream.SetSize(s); }
		void ComTypes.IStream.CopyTo(ComTypes.IStream d, long c, IntPtr r, IntPtr w) { m_IStream.CopyTo(d, c, r, w); }
		void ComTypes.IStream.Commit(int f) { m_IStream.Commit(f); }
		void ComTypes.IStream.LockRegion(long o, long c, int t) { m_IStream.LockRegion(o, c, t); }
		void ComTypes.IStream.UnlockRegion(long o, long c, int t) { m_IStream.UnlockRegion(o, c, t); }
		void ComTypes.IStream.Stat(out ComTypes.STATSTG s, int f) { m_IStream.Stat(out s, f); }
		void ComTypes.IStream.Clone(out ComTypes.IStream s) { m_IStream.Clone(out s); }
	}

	public class StreamTests
	{
		/// <summary>
		/// Writes _Text.Length bytes, which matches the encoded length only because ASCII gives one
		/// byte per character. The position is reset to 0 so the first read starts at the
		/// beginning.
		/// </summary>
		static MemoryStream Bytes(string _Text)
		{
			MemoryStream Result = new MemoryStream();
			Result.Write(Encoding.ASCII.GetBytes(_Text), 0, _Text.Length);
			Result.Position = 0;
			return Result;
		}

		/// <summary>
		/// ToArray returns every byte whatever the current position, so the result reflects all
		/// writes.
		/// </summary>
		static string Text(MemoryStream _Stream)
		{
			return Encoding.ASCII.GetString(_Stream.ToArray());
		}

		[Fact]
		public void IOStream_ForeSideOverANetStream_EachSeekOrigin()
		{
			MemoryStream Source = Bytes("hello");
			ForeIO.IIOStream Fore = Runtime.ToFore<ForeIO.IIOStream>(Source);
			// Trace on "hello": ReadByte gives 'h' and leaves position 1, and WriteByte overwrites
			// index 1, leaving position 2. Then -1 from the end gives 4, -2 from 4 gives 2, and 1
			// from the start gives 1.
			Assert.Equal(5, Fore.Size);
			Assert.Equal('h', Fore.ReadByte());
			Fore.WriteByte('E');
			Assert.Equal(2, Fore.Position);
			Assert.Equal(4, Fore.Seek(-1, ForeIO.SeekOrigin.End));
			Assert.Equal(2, Fore.Seek(-2, ForeIO.SeekOrigin.Current));
			Assert.Equal(1, Fore.Seek(1, ForeIO.SeekOrigin.Beginning));
			// The text is now "hEllo", so index 3 reads 'l', and setting Size to 4 drops the last
			// byte.
			Fore.Position = 3;
			Assert.Equal('l', Fore.ReadByte());
			Fore.Size = 4;
			Assert.Equal("hEll", Text(Source));
		}

		[Fact]
		public void IOStream_CopyFrom_ACountOf0CopiesTheWholeSourceFromItsStart()
		{
			MemoryStream Target = Bytes("xy");
			Target.Position = 2;
			ForeIO.IIOStream Fore = Runtime.ToFore<ForeIO.IIOStream>(Target);
			ForeIO.IIOStream Source = Runtime.ToFore<ForeIO.IIOStream>(Bytes("abc"));
			Source.Position = 2;
			// Trace: the target sits at its end, 2. A count of 0 copies all of "abc" even though
			// the source sits at 2, giving "xyabc". With count 1 from source position 1, only "b"
			// is appended.
			Fore.CopyFrom(Source, 0);
			Source.Position = 1;
			Fore.CopyFrom(Source, 1);
			Assert.Equal("xyabcb", Text(Target));
		}

		[Fact]
		public void IOStream_NetSideOverAForeStream_ReadIsCutAtTheEnd()
		{
			MemoryStream Source = Bytes("hello");
			Stream Back = Runtime.ToManaged<ForeIO.IIOStream, Stream>(Runtime.ToFore<ForeIO.IIOStream>(Source));
			byte[] Buffer = new byte[6];
			// From position 3 only two bytes remain, so a request for 5 returns 2 and the
			// following read returns 0 at the end.
			Back.Position = 3;
			Assert.Equal(2, Back.Read(Buffer, 1, 5));
			Assert.Equal("lo", Encoding.ASCII.GetString(Buffer, 1, 2));
			Assert.Equal(0, Back.Read(Buffer, 0, 1));
			// Seeks on length 5: -4 from the end is 1, +1 from there is 2, and 0 from the start is
			// 0.
			Assert.Equal(1, Back.Seek(-4, SeekOrigin.End));
			Assert.Equal(2, Back.Seek(1, SeekOrigin.Current));
			Assert.Equal(0, Back.Seek(0, SeekOrigin.Begin));
			// Writes bytes 1 and 2 of "xHE" over the first two bytes, giving "HEllo", and
			// truncating to 4 leaves "HEll".
			Back.Write(Encoding.ASCII.GetBytes("xHE"), 1, 2);
			Back.SetLength(4);
			Assert.Equal(4, Back.Length);
			Assert.Equal("HEll", Text(Source));
		}

		[Fact]
		public void IOStream_NetSide_RangeChecks()
		{
			Stream Back = Runtime.ToManaged<ForeIO.IIOStream, Stream>(Runtime.ToFore<ForeIO.IIOStream>(Bytes("abc")));
			// Positions and seek offsets outside the int range throw ArgumentOutOfRangeException,
			// as do a negative position, length, count or offset.
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Position = -1);
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Position = 1L + int.MaxValue);
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Seek(1L + int.MaxValue, SeekOrigin.Begin));
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Seek(-1L + int.MinValue, SeekOrigin.End));
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.SetLength(-1));
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Read(new byte[1], 0, -1));
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Read(new byte[1], -1, 1));
			// None of the failed calls changed the length or the position.
			Assert.Equal(3, Back.Length);
			Assert.Equal(0, Back.Position);
		}

		[Fact]
		public void IOStream_AForeStreamThatIsAlsoASystemIStream_ReadsAndWritesThroughIt()
		{
			MemoryStream Source = Bytes("hello");
			Stream Back = Runtime.ToManaged<ForeIO.IIOStream, Stream>(new ForeIOStreamAndIStream(Source));
			byte[] Buffer = new byte[3];
			// Reading 3 from position 1 gives "ell" and leaves position 4. The write then
			// overwrites 'o' and appends '!', growing the length to 6. This stream's own ReadByte
			// and WriteByte throw, so these bytes went through its IStream members.
			Back.Position = 1;
			Assert.Equal(3, Back.Read(Buffer, 0, 3));
			Assert.Equal("ell", Encoding.ASCII.GetString(Buffer));
			Back.Write(Encoding.ASCII.GetBytes("O!"), 0, 2);
			Assert.Equal(6, Back.Length);
			Assert.Equal("hellO!", Text(Source));
		}

		[Fact]
		public void IOStreamSys_BothDirections_AndOneThatIsNoIIOStreamIsRefused()
		{
			MemoryStream Source = Bytes("abc");
			ForeSystem.IIOStreamSys Fore = Runtime.ToFore<ForeSystem.IIOStreamSys>(Source);
			// The Fore object built for IIOStreamSys can also be cast to IIOStream, and that cast
			// is how its size is read here.
			Assert.Equal(3, ((ForeIO.IIOStream)Fore).Size);
			Stream Back = Runtime.ToManaged<ForeSystem.IIOStreamSys, Stream>(Fore);
			byte[] Buffer = new byte[3];
			Assert.Equal(3, Back.Read(Buffer, 0, 3));
			Assert.Equal("abc", Encoding.ASCII.GetString(Buffer));
			// ForeSystemOnly implements only IIOStreamSys and is no IIOStream, so ToManaged throws
			// InvalidCastException.
			Assert.Throws<InvalidCastException>(() => Runtime.ToManaged<ForeSystem.IIOStreamSys, Stream>(new ForeSystemOnly()));
		}

		[Fact]
		public void IStream_ANetStreamToTheForeSideAndBack_ReadsWritesAndSeeksTheSameBytes()
		{
			MemoryStream Source = Bytes("hello");
			ForeSystem.IStream Fore = Runtime.ToFore<ForeSystem.IStream>(Source);
			byte[] Buffer = new byte[4];
			uint Count = 0;
			// RemoteRead takes a ref to the first buffer element and reports the number of bytes
			// read through Count.
			Fore.RemoteRead(ref Buffer[0], 3, ref Count);
			Assert.Equal(3u, Count);
			Assert.Equal("hel", Encoding.ASCII.GetString(Buffer, 0, 3));
			ForeSystem._ULARGE_INTEGER Position = default(ForeSystem._ULARGE_INTEGER);
			// Origin 2 is the COM end origin, so -1 from the end of 5 bytes gives 4.
			Fore.RemoteSeek(new ForeSystem._LARGE_INTEGER { QuadPart = -1 }, 2, ref Position);
			Assert.Equal(4ul, Position.QuadPart);
			// Writes "he" from the buffer at 4, overwriting 'o' and appending one byte to give
			// "hellhe". SetSize 5 then cuts it to "hellh".
			Fore.RemoteWrite(ref Buffer[0], 2, ref Count);
			Assert.Equal(2u, Count);
			Assert.Equal("hellhe", Text(Source));
			Fore.SetSize(new ForeSystem._ULARGE_INTEGER { QuadPart = 5 });

			Stream Back = Runtime.ToManaged<ForeSystem.IStream, Stream>(Fore);
			// Back shares the MemoryStream, so its length is 5, and its position reads 5, the new
			// end, though the write had left it at 6.
			Assert.Equal(5, Back.Length);
			Assert.Equal(5, Back.Position);
			Assert.Equal(1, Back.Seek(-4, SeekOrigin.End));
			// Trace on "hellh": seek to 1, write "EL" to give "hELlh" at position 3, and step back
			// to 2. A request for 4 then returns the 3 bytes left, "Llh", and SetLength 2 leaves
			// "hE".
			Back.Write(Encoding.ASCII.GetBytes("xEL"), 1, 2);
			Assert.Equal(3, Back.Position);
			Assert.Equal(2, Back.Seek(-1, SeekOrigin.Current));
			Buffer = new byte[5];
			Assert.Equal(3, Back.Read(Buffer, 1, 4));
			Assert.Equal("Llh", Encoding.ASCII.GetString(Buffer, 1, 3));
			Back.SetLength(2);
			Assert.Equal("hE", Text(Source));
			// The same int range check applies on this IStream path.
			Assert.Throws<ArgumentOutOfRangeException>(() => Back.Position = 1L + int.MaxValue);
		}

		[Fact]
		public void IStream_NetSideOverAForeIOStream()
		{
			MemoryStream Source = Bytes("abc");
			ForeIO.IIOStream Fore = Runtime.ToFore<ForeIO.IIOStream>(Source);
			// An IIOStream Fore object is passed where ToManaged expects an IStream, and the
			// result still reads and writes the source.
			Stream Back = Runtime.ToManaged<ForeSystem.IStream, Stream>(Fore);
			byte[] Buffer = new byte[4];
			// Zero-count calls return 0 and change nothing, so the next read still starts at 0.
			Assert.Equal(0, Back.Read(Buffer, 0, 0));
			Back.Write(Buffer, 0, 0);
			Assert.Equal(3, Back.Read(Buffer, 1, 3));
			Assert.Equal("abc", Encoding.ASCII.GetString(Buffer, 1, 3));
			Assert.Equal(1, Back.Seek(1, SeekOrigin.Begin));
			// Overwriting the last two bytes does not grow the stream, so the length stays 3.
			Back.Write(Encoding.ASCII.GetBytes("BC"), 0, 2);
			Assert.Equal(3, Back.Length);
			Assert.Equal("aBC", Text(Source));
		}

		[Fact]
		public void IStream_ForeSideOverANetStream_UnsupportedMembersThrow()
		{
			ForeSystem.IStream Fore = Runtime.ToFore<ForeSystem.IStream>(Bytes("abc"));
			ForeSystem._ULARGE_INTEGER Zero = default(ForeSystem._ULARGE_INTEGER);
			ForeSystem.tagSTATSTG Stat = default(ForeSystem.tagSTATSTG);
			ForeSystem.IStream Clone = null;
			// Commit, Revert, region locks, Stat and Clone each throw NotImplementedException on
			// this wrapper.
			Assert.Throws<NotImplementedException>(() => Fore.Commit(0));
			Assert.Throws<NotImplementedException>(() => Fore.Revert());
			Assert.Throws<NotImplementedException>(() => Fore.LockRegion(Zero, Zero, 0));
			Assert.Throws<NotImplementedException>(() => Fore.UnlockRegion(Zero, Zero, 0));
			Assert.Throws<NotImplementedException>(() => Fore.Stat(ref Stat, 0));
			Assert.Throws<NotImplementedException>(() => Fore.Clone(ref Clone));
		}
	}
}
