/*
 * Adapts streams between .NET Stream, the ForeIO IIOStream, the ForeSystem IStream and the COM
 * IStream of System.Runtime.InteropServices.ComTypes. Static f2n methods turn a Fore value into a
 * .NET one, and n2f methods go the other way. Each picks an adapter class that holds one wrapped
 * stream and forwards every call to it. On the way, the adapters convert seek origins, the 64-bit
 * integer structs, and the difference between buffers with offsets and pointer-based byte counts.
 * Conversions can chain: CIStreamWrap.n2f puts a Stream inside CStream2IStreamWrap and then inside
 * CISysIStream2ForeStreamWrap. The adapters keep no position of their own, so position and length
 * live in the innermost stream.
 */
using System;
using System.Collections.Generic;
using Dorlalix.P5.Interop.ForeIO;
using Dorlalix.P5.Interop.ForeSystem;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Collections;

namespace Dorlalix.P5.Interop.Marshalers
{
	/// <summary>
	/// Converts seek origins between the ForeIO and System.IO enums by plain numeric casts; the
	/// IIOStream adapters use it in both directions.
	/// </summary>
	[ComVisible(false)]
	public class CSeekOriginWrap
	{

		/// <summary>
		/// Beginning, Current and End have the values of SeekOrigin Begin, Current and End, so a
		/// plain cast maps them.
		/// </summary>
		public static System.IO.SeekOrigin f2n(Dorlalix.P5.Interop.ForeIO.SeekOrigin value)
		{   /// casting a ForeIO::SeekOrigin to a System::IO::SeekOrigin
			System.IO.SeekOrigin t;

			t = (System.IO.SeekOrigin) value;
			return t;
		}

		/// <summary>
		/// A System.IO value outside Begin, Current and End passes through as the same number.
		/// </summary>
		public static Dorlalix.P5.Interop.ForeIO.SeekOrigin n2f(System.IO.SeekOrigin value)
		{   /// casting a System::IO::SeekOrigin to a ForeIO::SeekOrigin
			Dorlalix.P5.Interop.ForeIO.SeekOrigin t;

			t = (Dorlalix.P5.Interop.ForeIO.SeekOrigin) value;
			return t;
		}
	}

	/// <summary>
	/// Gives the ForeSystem IIOStreamSys type the ForeIO IIOStream conversions.
	/// </summary>
	[ComVisible(false)]
	public class CIOStreamSysWrap
	{

		public static Stream f2n(Dorlalix.P5.Interop.ForeSystem.IIOStreamSys source) /// casting a Native to Net type
		{
			/// Convert the native IIOStream to a .NET Stream object
			Dorlalix.P5.Interop.ForeIO.IIOStream t_IIOStream = null;
			/// check if the ForeSystem::IIOStreamSys is also a ForeIO::IIOStream
			t_IIOStream = source as Dorlalix.P5.Interop.ForeIO.IIOStream;
			Stream t;
			// The source must also be a ForeIO IIOStream. A null source fails the as-cast too, so
			// it throws InvalidCastException here.
			if ((t_IIOStream != null)) {
				t = CIOStreamWrap.f2n(t_IIOStream);
			} else {
				throw new InvalidCastException();
			}
			return t;
		}

		public static IIOStreamSys n2f(System.IO.Stream source) /// casting a Net to Native type
		{
			/// Convert the .NET Stream to a native IIOStream object
			IIOStreamSys t;
			// The CStream2IOStreamWrap is returned typed as IIOStreamSys, which the ForeIO
			// IIOStream interface extends.
			t = CIOStreamWrap.n2f(source);
			return t;
		}
	}

	[ComVisible(false)]
	public class CIOStreamWrap
	{

		public static Stream f2n(Dorlalix.P5.Interop.ForeIO.IIOStream source)
		{   /// casting a ForeIO::IIOStream to a .NET Stream
			Stream t;

			System.Runtime.InteropServices.ComTypes.IStream t_IStream = null;
			/// check if the ForeIO::IIOStream is also a .NET IStream
			t_IStream = source as System.Runtime.InteropServices.ComTypes.IStream;
			// If the source also implements the COM IStream, Read and Write move whole blocks
			// through it by way of CIStream2StreamWrap. Otherwise CIOStream2StreamWrap makes one
			// IIOStream call per byte.
			if ((t_IStream != null)) {
				/// if YES, opt for the faster complying operations
				t = new CIStream2StreamWrap(source, t_IStream);
			}
			else {
				/// if NO, consider that the IStream interface isn't supported
				t = new CIOStream2StreamWrap(source);
			}
			return t;
		}

		public static IIOStream n2f(Stream source)
		{	/// casting a .NET Stream to a ForeIO::IIOStream wrap
			IIOStream t;

			// The returned wrapper also implements the ForeSystem IStream, so one object serves
			// both Fore interfaces.
			t = new CStream2IOStreamWrap(source);
			return t;
		}
	}

	[ComVisible(false)]
	public class CIStreamWrap
	{

		public static Stream f2n(Dorlalix.P5.Interop.ForeSystem.IStream source)
		{   /// casting a ForeSystem::IStream to a .NET Stream
			Stream t;

			System.Runtime.InteropServices.ComTypes.IStream t_IStream = null;
			/// check if the ForeSystem::IStream is also a System::IStream
			t_IStream = source as System.Runtime.InteropServices.ComTypes.IStream;
			// Either way, t_IStream ends up as a COM IStream, which sys2n then wraps as a .NET
			// Stream.
			if (t_IStream == null) {
				/// if we didn't get the "special" case, just implement the ISystem::IStream wrapper
				t_IStream = new CIForeStream2SysIStreamWrap(source);
			}
			if ((t_IStream != null)) {
				t = sys2n(t_IStream);
			}
			else {
				throw new InvalidCastException();
			}
			return t;
		}

		public static Dorlalix.P5.Interop.ForeSystem.IStream n2f(Stream source)
		{   /// converting a .NET Stream to a ForeSystem::IStream
			Dorlalix.P5.Interop.ForeSystem.IStream t;

			System.Runtime.InteropServices.ComTypes.IStream t_IStream = null;
			// n2sys returns a new CStream2IStreamWrap, which implements only the COM IStream. So
			// for this path the as-cast below yields null, and the wrapper branch is taken.
			t_IStream = n2sys(source);
			/// check if the System::IStream is also a ForeSystem::IStream
			t = t_IStream as Dorlalix.P5.Interop.ForeSystem.IStream;
			// Example chain: a MemoryStream becomes CStream2IStreamWrap and then
			// CISysIStream2ForeStreamWrap, so a Fore RemoteRead ends up as MemoryStream.Read.
			if ((t == null)) {
				/// if we didn't get the "special" case, just implement the ForeSystem::IStream wrapper
				t = new CISysIStream2ForeStreamWrap(t_IStream);
			}
			if ((t == null)) {
				throw new InvalidCastException();
			}
			return t;
		}

		public static Stream sys2n(System.Runtime.InteropServices.ComTypes.IStream source)
		{   /// casting a System::IStream to a .NET Stream
			Stream t;

			/// try implement the .NET Stream wrapper
			t = new CIStream2StreamWrap2(source);
			return t;
		}

		public static System.Runtime.InteropServices.ComTypes.IStream n2sys(Stream source)
		{   /// converting a .NET Stream to a System::IStream
			System.Runtime.InteropServices.ComTypes.IStream t;

			t = new CStream2IStreamWrap(source);
			return t;
		}
	}


	/// -----------------
	/// -----------------
	#region CStream2IOStreamWrap...

	[ComVisible(false)]
	public class CStream2IOStreamWrap : Dorlalix.P5.Interop.ForeIO.IIOStream, Dorlalix.P5.Interop.ForeSystem.IStream
	{

		/// <summary>
		/// The wrapped .NET stream. Members act on it directly, so its position is the only
		/// position there is.
		/// </summary>
		private Stream m_Stream;

		public CStream2IOStreamWrap(Stream _Stream)
		{
			m_Stream = _Stream;
		}

		public virtual int Size
		{
			get
			{
				int t;
				// The IIOStream interface carries sizes and positions as 32-bit int, so the 64-bit
				// Length is narrowed by a cast, and likewise Position below.
				t = (int) m_Stream.Length;
				return t;
			}
			set
			{
				m_Stream.SetLength(value);
			}
		}

		public virtual int Position
		{
			get
			{
				int t;
				t = (int) m_Stream.Position;
				return t;
			}
			set
			{
				m_Stream.Position = value;
			}
		}

		public virtual int ReadByte()
		{
			int t;

			byte[] t_Data = null;
			t_Data = new byte[1];
			// Reads a single byte through a one-element array. When Read returns 0 at the end of
			// the stream, the method returns 0.
			if ((m_Stream.Read(t_Data, 0, 1) == 1)) {
				t = t_Data[0];
			}
			else {
				t = 0;
			}
			return t;
		}

		public virtual void WriteByte(int value)
		{

			byte[] t_Data = null;
			t_Data = new byte[1];
			// The cast keeps only the low 8 bits of value. In the default unchecked context, 0x1FF
			// writes 0xFF.
			t_Data[0] = (byte) value;
			m_Stream.Write(t_Data, 0, 1);
		}

		public virtual int Seek(int offset, Dorlalix.P5.Interop.ForeIO.SeekOrigin origin)
		{   /// casting a SeekOrigin to a Stream::SeekOrigin
			int t;

			// The ForeIO origin is mapped through CSeekOriginWrap, and the new 64-bit position is
			// narrowed to int.
			t = (int) m_Stream.Seek(offset, CSeekOriginWrap.f2n(origin));
			return t;
		}

		/// <summary>
		/// A count of 0 means the whole source, read from its start. The destination grows by count
		/// bytes before the write, and the bytes read, at most count, are written at its current
		/// position.
		/// </summary>
		public virtual void CopyFrom(Dorlalix.P5.Interop.ForeIO.IIOStream source, int count) {
			byte[] t_Data = null;
			Stream t_SourceStream = null;
			// Example: a source with Size 10 and a count of 0 rewinds the source to 0 and copies
			// 10 bytes. A destination of length 4 is first set to length 14.
			if ((count == 0)) {
				source.Position = 0;
				count = source.Size;
			}
			m_Stream.SetLength((m_Stream.Length + count));
			t_Data = new byte[count];
			// The source is viewed as a .NET Stream, so it can be read in one block. Read may
			// return fewer bytes than count, and only that many are written.
			t_SourceStream = CIOStreamWrap.f2n(source);
			count = t_SourceStream.Read(t_Data, 0, count);
			m_Stream.Write(t_Data, 0, count);
		}

		/// <summary>
		/// The Remote* calls go through the ForeSystem IStream that CIStreamWrap.n2f builds over
		/// the same .NET stream.
		/// </summary>
		public virtual void RemoteRead(ref byte pv, uint cb, ref uint pcbRead)
		{
			// A new wrapper chain is built for each call. It holds no state, so the position of
			// m_Stream carries over between calls.
			CIStreamWrap.n2f(m_Stream).RemoteRead(ref pv, cb, ref pcbRead);
		}

		public virtual void RemoteWrite(ref byte pv, uint cb, ref uint pcbWritten)
		{
			CIStreamWrap.n2f(m_Stream).RemoteWrite(ref pv, cb, ref pcbWritten);
		}

		public virtual void RemoteSeek(Dorlalix.P5.Interop.ForeSystem._LARGE_INTEGER dlibMove, uint dwOrigin, ref Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER plibNewPosition)
		{
			CIStreamWrap.n2f(m_Stream).RemoteSeek(dlibMove, dwOrigin, ref plibNewPosition);
		}

		public virtual void SetSize(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER newSize)
		{
			// CUlargeIntegerWrap reinterprets the unsigned 64-bit size as a long.
			m_Stream.SetLength(CUlargeIntegerWrap.f2n(newSize));
		}

		public virtual void Commit(uint commitFlags)
		{
			throw new NotImplementedException();
		}

		public virtual void Revert()
		{
			throw new NotImplementedException();
		}

		public virtual void LockRegion(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER offset, Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER size, uint lockType)
		{
			throw new NotImplementedException();
		}

		public virtual void UnlockRegion(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER offset, Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER size, uint lockType)
		{
			throw new NotImplementedException();
		}

		public virtual void Stat(ref Dorlalix.P5.Interop.ForeSystem.tagSTATSTG statStg, uint statFlags)
		{
			throw new NotImplementedException();
		}

		public virtual void Clone(ref Dorlalix.P5.Interop.ForeSystem.IStream clone)
		{
			throw new NotImplementedException();
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CIOStream2StreamWrap...

	[ComVisible(false)]
	public class CIOStream2StreamWrap : Stream
	{

		/// <summary>
		/// The wrapped ForeIO stream. Length, Position, Seek, SetLength, Read and Write all reach
		/// it through int-sized values.
		/// </summary>
		private Dorlalix.P5.Interop.ForeIO.IIOStream m_Stream;

		public CIOStream2StreamWrap(Dorlalix.P5.Interop.ForeIO.IIOStream _Stream)
		{
			m_Stream = _Stream;
		}

		/// <summary>
		/// CanRead, CanSeek and CanWrite report true without asking the IIOStream.
		/// </summary>
		public override bool CanRead {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool t;
				t = true;
				return t;
			}
		}

		public override bool CanSeek {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool t;
				t = true;
				return t;
			}
		}

		public override bool CanWrite {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool t;
				t = true;
				return t;
			}
		}

		public override long Length {
			get
			{
				long t;
				// The int Size widens to long without loss.
				t = m_Stream.Size;
				return t;
			}
		}

		public override long Position {
			get
			{
				long t;
				t = m_Stream.Position;
				return t;
			}
			set {

				// The interface position is an int, so negatives and values above Int32.MaxValue
				// throw before reaching the IIOStream.
				if (value > Int32.MaxValue || value < 0 )
				{
					throw new ArgumentOutOfRangeException();
				}
				m_Stream.Position = (int) value;
			}
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{   /// casting a .NET System::IO::SeekOrigin to a ForeIO::SeekOrigin
			long t;

			// Negative offsets are allowed here, as for Current or End, so the accepted range is
			// the full Int32 range.
			if (offset > Int32.MaxValue || offset < Int32.MinValue ) {
				throw new ArgumentOutOfRangeException();
			}
			t = m_Stream.Seek((int) offset, CSeekOriginWrap.n2f(origin));
			return t;
		}

		public override void SetLength(long Value)
		{
			if (Value > Int32.MaxValue || Value < 0 ) {
				throw new ArgumentOutOfRangeException();
			}
			m_Stream.Size = (int) Value;
		}

		public override int Read(byte[] buf, int offset, int count)
		{
			int t;

			int i;
			
			if (count < 0 ) {
				throw new ArgumentOutOfRangeException();
			}
			
			if (offset < 0 ) {
				throw new ArgumentOutOfRangeException();
			}

			t = count;
			// Example: with Length 10, Position 7 and count 5, t becomes 3, so three ReadByte
			// calls fill buf[offset] through buf[offset+2]. At Position 10 or more, t is 0 and
			// nothing is read.
			if (Position >= Length) {
				t = 0;
			}
			else if ((Position + count > Length)) {
				t = (int) (Length - Position);
			}
			for (i = 0; i <= t - 1; i++) {
				buf[offset + i] = (byte) (m_Stream.ReadByte());
			}
			return t;
		}

		public override void Write(byte[] buf, int offset, int count)
		{
			int i;

			// One WriteByte call per byte, from buf[offset] through buf[offset+count-1]. A count
			// of 0 or less writes nothing.
			for (i = 0; i <= count - 1; i++) {
				m_Stream.WriteByte(buf[offset + i]);
			}
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CIStream2StreamWrap...

	[ComVisible(false)]
	public class CIStream2StreamWrap : CIOStream2StreamWrap
	{

		/// <summary>
		/// A COM IStream view of the same object given to the base. Read and Write use it, while
		/// Length, Position, Seek and SetLength stay on the IIOStream base.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IStream m_IStream;

		public CIStream2StreamWrap(Dorlalix.P5.Interop.ForeIO.IIOStream _IOStream, System.Runtime.InteropServices.ComTypes.IStream _IStream)
			: base(_IOStream)
		{
			m_IStream = _IStream;
		}

		public override int Read(byte[] buf, int offset, int count)
		{
			int t;
			// A temporary CIStream2StreamWrap2 adapts the COM interface for this one call. The
			// finally block disposes it only on failure and the line after the try disposes it on
			// success, so it is disposed once on either path.
			CIStream2StreamWrap2 t_CIStream2 = new CIStream2StreamWrap2(m_IStream);
			bool t_Done = false;
			try {
				t = t_CIStream2.Read(buf, offset, count);
				t_Done = true;
			}
			finally {
				if ((t_Done == false)) {
					t_CIStream2.Dispose();
				}
			}
			t_CIStream2.Dispose();
			return t;
		}

		public override void Write(byte[] buf, int offset, int count)
		{
			// Same single-disposal pattern as Read.
			CIStream2StreamWrap2 t_CIStream2 = new CIStream2StreamWrap2(m_IStream);

			bool t_Done = false;
			try {
				t_CIStream2.Write(buf, offset, count);
				t_Done = true;
			}
			finally {
				if ((t_Done == false)) {
					t_CIStream2.Dispose();
				}
			}
			t_CIStream2.Dispose();
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CStream2IStreamWrap...

	[ComVisible(false)]
	public class CStream2IStreamWrap : System.Runtime.InteropServices.ComTypes.IStream
	{

		/// <summary>
		/// The wrapped .NET stream that receives every forwarded COM call that is not left
		/// unimplemented.
		/// </summary>
		private Stream m_Stream;

		public CStream2IStreamWrap(Stream _Stream)
		{
			m_Stream = _Stream;
		}

		/// <summary>
		/// COM Read has no offset, so bytes land from buffer[0]. The count read is stored only when
		/// the caller passed a non-null pointer.
		/// </summary>
		public virtual void Read(byte[] buffer, int count, IntPtr bytesRead)
		{
			int t_BytesRead = 0;
			t_BytesRead = m_Stream.Read(buffer, 0, count);
			if ((bytesRead != System.IntPtr.Zero)) {
				Marshal.WriteInt32(bytesRead, t_BytesRead);
			}
		}

		public virtual void Write(byte[] buffer, int count, IntPtr bytesWritten)
		{
			int t_BytesWritten = 0;

			m_Stream.Write(buffer, 0, count);
			// The full count is reported as written, because Stream.Write either writes all the
			// bytes or throws.
			t_BytesWritten = count;
			if ((bytesWritten != System.IntPtr.Zero)) {
				Marshal.WriteInt32(bytesWritten, t_BytesWritten);
			}
		}

		public virtual void Seek(long offset, int origin, IntPtr newPosition)
		{
			long t_NewPosition = 0;
			// The COM origin number is cast unchanged to SeekOrigin. The new 64-bit position is
			// stored only if a pointer was given.
			t_NewPosition = m_Stream.Seek(offset, (System.IO.SeekOrigin) origin);
			if ((newPosition != IntPtr.Zero)) {
				Marshal.WriteInt64(newPosition, t_NewPosition);
			}
		}

		public virtual void SetSize(long newSize)
		{
			m_Stream.SetLength(newSize);
		}

		public virtual void Commit(int commitFlags)
		{
			throw new NotImplementedException();
		}

		public virtual void Revert()
		{
			throw new NotImplementedException();
		}

		public virtual void LockRegion(long offset, long size, int lockType)
		{
			throw new NotImplementedException();
		}

		public virtual void UnlockRegion(long offset, long size, int lockType)
		{
			throw new NotImplementedException();
		}

		public virtual void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG statStg, int statFlags)
		{
			throw new NotImplementedException();
		}

		public virtual void Clone(out System.Runtime.InteropServices.ComTypes.IStream clone)
		{
			throw new NotImplementedException();
		}

		public virtual void CopyTo(System.Runtime.InteropServices.ComTypes.IStream dest, long count, IntPtr bytesRead, IntPtr bytesWritten)
		{
			throw new NotImplementedException();
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CIStream2StreamWrap2...

	[ComVisible(false)]
	public partial class CIStream2StreamWrap2 : Stream
	{

		/// <summary>
		/// The wrapped COM stream. Every member here works through its Read, Write, Seek or
		/// SetSize.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IStream m_Stream;

		public CIStream2StreamWrap2(System.Runtime.InteropServices.ComTypes.IStream _Stream)
		{
			m_Stream = _Stream;
		}

		/// <summary>
		/// CanRead, CanSeek and CanWrite report true without asking the COM stream.
		/// </summary>
		public override bool CanRead {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool t;
				t = true;
				return t;
			}
		}

		public override bool CanSeek {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool t;
				t = true;
				return t;
			}
		}

		public override bool CanWrite {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				bool t;
				t = true;
				return t;
			}
		}

		/// <summary>
		/// Seeking to the end tells the length, and the position is put back where it was.
		/// </summary>
		public override long Length {
			get
			{
				long t;
				// Example: at position 5 in a 20-byte stream, the three seeks return 5, then 20,
				// then 5 again, and the property returns 20.
				long t_Position = Seek(0, System.IO.SeekOrigin.Current);
				t = Seek(0, System.IO.SeekOrigin.End);
				Seek(t_Position, System.IO.SeekOrigin.Begin);
				return t;
			}
		}

		public override long Position {
			get
			{
				long t;
				t = Seek(0, System.IO.SeekOrigin.Current);
				return t;
			}
			set {

				// The setter accepts only 0 through Int32.MaxValue, although Seek itself takes any
				// long.
				if (value > Int32.MaxValue || value < 0 ) {
					throw new System.ArgumentOutOfRangeException();
				}
				Seek(value, System.IO.SeekOrigin.Begin);
			}
		}

		public override void Flush()
		{
		}

		public override void SetLength(long Value)
		{
			m_Stream.SetSize(Value);
		}

		/// <summary>
		/// IStream.Read has no offset, so the bytes are read into a new array and copied to buf at
		/// offset; the count read comes back through a pointer.
		/// </summary>
		public override unsafe int Read(byte[] buf, int offset, int count)
		{
			int t = 0;
			// t is a stack local, so taking its address needs no fixed block. The COM stream
			// writes the count of bytes read there, and only that many bytes are copied into buf.
			byte[] t_Data = new byte[count];
			m_Stream.Read(t_Data, count, (IntPtr) (&t));
			Array.Copy(t_Data, 0, buf, offset, t);
			return t;
		}

		public override void Write(byte[] buf, int offset, int count)
		{
			// COM Write has no offset, so the slice starting at offset is first copied into a
			// zero-based array. IntPtr.Zero means no written count is requested.
			byte[] t_Data = new byte[count];
			Array.Copy(buf, offset, t_Data, 0, count);
			m_Stream.Write(t_Data, count, IntPtr.Zero);
		}

		/// <summary>
		/// SeekOrigin Begin, Current and End have the values of STREAM_SEEK_SET, CUR and END; the
		/// new position comes back through a pointer.
		/// </summary>
		public override unsafe long Seek(long offset, System.IO.SeekOrigin origin)
		{
			long t = 0;
			// The new position is written through the address of the local t, as in Read.
			m_Stream.Seek(offset, (int) origin, (IntPtr) (&t));
			return t;
		}
	}
	#endregion


				/// -----------------
				/// -----------------
	#region CIForeStream2SysIStreamWrap...

	[ComVisible(false)]
	internal class CIForeStream2SysIStreamWrap : System.Runtime.InteropServices.ComTypes.IStream
	{

		/// <summary>
		/// The wrapped ForeSystem stream. The COM calls are forwarded to its Remote* and other
		/// members.
		/// </summary>
		private Dorlalix.P5.Interop.ForeSystem.IStream m_Stream;

		public CIForeStream2SysIStreamWrap(Dorlalix.P5.Interop.ForeSystem.IStream _source)
		{
			m_Stream = _source;
		}

		public virtual void Read(byte[] buffer, int count, IntPtr bytesRead)
		{
			byte[] t_Data = null;
			uint t_BytesRead = 0;
			t_Data = new byte[Math.Max(count, 1)];
			// Passing t_Data[0] by ref hands the native side the start of the array, which has at
			// least one element so that a count of 0 can be passed too. Only t_BytesRead bytes are
			// copied back.
			m_Stream.RemoteRead(ref t_Data[0], (uint) count, ref t_BytesRead);
			// Bytes land from buffer[0], so buffer must hold at least t_BytesRead bytes.
			Array.Copy(t_Data, 0, buffer, 0, (int) t_BytesRead);
			if ((bytesRead != IntPtr.Zero)) {
				Marshal.WriteInt32(bytesRead, (int) t_BytesRead);
			}
		}

		public virtual void Write(byte[] buffer, int count, IntPtr bytesWritten)
		{			
			byte[] t_Data = null;
			uint t_BytesWritten = 0;
			// The array has at least one element for the same reason as in Read, so a count of 0
			// can still pass t_Data[0] by reference.
			t_Data = new byte[Math.Max(count, 1)];
			Array.Copy(buffer, 0, t_Data, 0, count);
			m_Stream.RemoteWrite(ref t_Data[0], (uint) count, ref t_BytesWritten);
			if ((bytesWritten != IntPtr.Zero)) {
				Marshal.WriteInt32(bytesWritten, (int) t_BytesWritten);
			}
		}

		public virtual void Seek(long offset, int origin, IntPtr newPosition)
		{
			_LARGE_INTEGER t_Offset = default(_LARGE_INTEGER);
			_ULARGE_INTEGER t_NewPosition = default(_ULARGE_INTEGER);
			// The signed offset goes into the LARGE_INTEGER struct. The unsigned new position
			// comes back and is reinterpreted as a long.
			t_Offset = CLargeIntegerWrap.n2f(offset);
			m_Stream.RemoteSeek(t_Offset, (uint) origin, ref t_NewPosition);
			if ((newPosition != IntPtr.Zero)) {
				Marshal.WriteInt64(newPosition, (long) t_NewPosition.QuadPart);
			}
		}

		public virtual void SetSize(long newSize)
		{
			_ULARGE_INTEGER t_Size = CUlargeIntegerWrap.n2f(newSize);
			m_Stream.SetSize(t_Size);
		}

		public virtual void CopyTo(System.Runtime.InteropServices.ComTypes.IStream dest, long count, IntPtr bytesRead, IntPtr bytesWritten)
		{
		}

		public virtual void Commit(int commitFlags)
		{
			// The flags are cast from int to uint and forwarded.
			m_Stream.Commit((uint) commitFlags);
		}

		public virtual void Revert()
		{
			m_Stream.Revert();
		}

		public virtual void LockRegion(long offset, long size, int lockType)
		{
			_ULARGE_INTEGER t_Offset = default(_ULARGE_INTEGER);
			_ULARGE_INTEGER t_Size = CUlargeIntegerWrap.n2f(size);
			// Signed offsets and sizes are reinterpreted as unsigned. A size of -1 becomes the
			// largest ulong.
			t_Offset = CUlargeIntegerWrap.n2f(offset);
			m_Stream.LockRegion(t_Offset, t_Size, (uint) lockType);
		}

		public virtual void UnlockRegion(long offset, long size, int lockType)
		{
			_ULARGE_INTEGER t_Offset = default(_ULARGE_INTEGER);
			_ULARGE_INTEGER t_Size = CUlargeIntegerWrap.n2f(size);
			t_Offset = CUlargeIntegerWrap.n2f(offset);
			m_Stream.UnlockRegion(t_Offset, t_Size, (uint) lockType);
		}

		public virtual void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG statStg, int statFlags)
		{
			// statStg is an out parameter, so it is zeroed first. Each unsigned Fore field is then
			// cast to its signed COM field, FILETIME halves included.
			statStg = default(System.Runtime.InteropServices.ComTypes.STATSTG);
			tagSTATSTG t_ForeStat = default(tagSTATSTG);
			m_Stream.Stat(ref t_ForeStat, (uint) statFlags);
			statStg.atime.dwHighDateTime = (int) t_ForeStat.atime.dwHighDateTime;
			statStg.atime.dwLowDateTime = (int) t_ForeStat.atime.dwLowDateTime;
			statStg.cbSize = CUlargeIntegerWrap.f2n(t_ForeStat.cbSize);
			statStg.clsid = t_ForeStat.clsid;
			statStg.ctime.dwHighDateTime = (int) t_ForeStat.ctime.dwHighDateTime;
			statStg.ctime.dwLowDateTime = (int) t_ForeStat.ctime.dwLowDateTime;
			statStg.grfLocksSupported = (int) t_ForeStat.grfLocksSupported;
			statStg.grfMode = (int) t_ForeStat.grfMode;
			statStg.grfStateBits = (int) t_ForeStat.grfStateBits;
			statStg.mtime.dwHighDateTime = (int) t_ForeStat.mtime.dwHighDateTime;
			statStg.mtime.dwLowDateTime = (int) t_ForeStat.mtime.dwLowDateTime;
			statStg.type = (int) t_ForeStat.type;
			statStg.pwcsName = t_ForeStat.pwcsName;
		}
		public virtual void Clone(out System.Runtime.InteropServices.ComTypes.IStream clone)
		{
			Dorlalix.P5.Interop.ForeSystem.IStream t_Stream = null;
			m_Stream.Clone(ref t_Stream);
			// The clone the Fore stream returns is wrapped too, so callers stay on the COM
			// interface.
			clone = new CIForeStream2SysIStreamWrap(t_Stream);
		}
	}
	#endregion

									/// ------------------
									/// ------------------

	#region CISysIStream2ForeStreamWrap...
	[ComVisible(false)]
	internal class CISysIStream2ForeStreamWrap : Dorlalix.P5.Interop.ForeSystem.IStream
	{
		/// <summary>
		/// The wrapped COM stream. ForeSystem calls reach it with their unsigned values cast to
		/// signed ones.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IStream m_Stream;

		public CISysIStream2ForeStreamWrap(System.Runtime.InteropServices.ComTypes.IStream _Stream)
		{
			m_Stream = _Stream;
		}

		/// <summary>
		/// pv is the first byte of the caller's buffer, as CIForeStream2SysIStreamWrap passes it;
		/// the bytes read are copied there.
		/// </summary>
		public virtual unsafe void RemoteRead(ref byte pv, uint cb, ref uint pcbRead)
		{
			int t_BytesRead = 0;
			// The bytes are read into a managed array of cb bytes. Then only t_BytesRead bytes are
			// copied to pv, which is pinned by fixed so its address holds during the copy.
			byte[] t_Data = new byte[cb];
			m_Stream.Read(t_Data, (int) cb, (IntPtr) (&t_BytesRead));
			fixed (byte* t_Buffer = &pv) {
				Marshal.Copy(t_Data, 0, (IntPtr) t_Buffer, t_BytesRead);
			}
			pcbRead = (uint) t_BytesRead;
		}

		public virtual unsafe void RemoteWrite(ref byte pv, uint cb, ref uint pcbWritten)
		{
			int t_BytesWritten = 0;
			byte[] t_Data = new byte[cb];
			// cb bytes are copied out of the memory at pv before the write, so the caller's buffer
			// must hold that many bytes.
			fixed (byte* t_Buffer = &pv) {
				Marshal.Copy((IntPtr) t_Buffer, t_Data, 0, (int) cb);
			}
			m_Stream.Write(t_Data, (int) cb, (IntPtr) (&t_BytesWritten));
			pcbWritten = (uint) t_BytesWritten;
		}

		public virtual unsafe void RemoteSeek(Dorlalix.P5.Interop.ForeSystem._LARGE_INTEGER dlibMove, uint dwOrigin, ref Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER plibNewPosition)
		{
			long t_NewPosition = 0;
			// The COM stream writes the new position into the stack local by its address, and it
			// is then stored as the unsigned struct.
			m_Stream.Seek(CLargeIntegerWrap.f2n(dlibMove), (int) dwOrigin, (IntPtr) (&t_NewPosition));
			plibNewPosition = CUlargeIntegerWrap.n2f(t_NewPosition);
		}

		public virtual void SetSize(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER newSize)
		{
			m_Stream.SetSize(CUlargeIntegerWrap.f2n(newSize));
		}

		public virtual void Commit(uint commitFlags)
		{
			// The flags are cast from uint to int and forwarded.
			m_Stream.Commit((int) commitFlags);
		}

		public virtual void Revert()
		{
			m_Stream.Revert();
		}

		public virtual void LockRegion(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER offset, Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER size, uint lockType)
		{
			m_Stream.LockRegion(CUlargeIntegerWrap.f2n(offset), CUlargeIntegerWrap.f2n(size), (int) lockType);
		}

		public virtual void UnlockRegion(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER offset, Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER size, uint lockType)
		{
			m_Stream.UnlockRegion(CUlargeIntegerWrap.f2n(offset), CUlargeIntegerWrap.f2n(size), (int) lockType);
		}

		public virtual void Stat(ref Dorlalix.P5.Interop.ForeSystem.tagSTATSTG statStg, uint statFlags)
		{
			throw new NotImplementedException();
		}

		public virtual void Clone(ref Dorlalix.P5.Interop.ForeSystem.IStream clone)
		{
			System.Runtime.InteropServices.ComTypes.IStream t_Stream = null;
			m_Stream.Clone(out t_Stream);
			// The COM clone is wrapped as a ForeSystem stream, matching the interface of the
			// caller.
			clone = new CISysIStream2ForeStreamWrap(t_Stream);
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CUlargeIntegerWrap...

	[ComVisible(false)]
	internal class CUlargeIntegerWrap
	{

		/// <summary>
		/// Reinterprets the bits between ulong and long in the default unchecked context. Values
		/// above long.MaxValue come out negative, and in n2f a long of -1 becomes
		/// 18446744073709551615.
		/// </summary>
		public static long f2n(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER value)
		{   /// casting a ForeSystem::_ULARGE_INTEGER to a long long int
			long t;

			t = (long) value.QuadPart;
			return t;
		}

		public static Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER n2f(long value)
		{   /// casting a long long int to a ForeSystem::_ULARGE_INTEGER
			Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER t;
			t = default(Dorlalix.P5.Interop.ForeSystem._ULARGE_INTEGER);
			t.QuadPart = (ulong) value;
			return t;
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CLargeIntegerWrap...

	[ComVisible(false)]
	internal class CLargeIntegerWrap
	{

		/// <summary>
		/// Both sides are signed 64-bit, so the value passes through unchanged in either direction.
		/// </summary>
		public static long f2n(Dorlalix.P5.Interop.ForeSystem._LARGE_INTEGER value)
		{	/// casting a ForeSystem::_LARGE_INTEGER to a long long int
			long t;

			t = value.QuadPart;
			return t;
		}

		public static Dorlalix.P5.Interop.ForeSystem._LARGE_INTEGER n2f(long value)
		{	/// casting a long long int to a ForeSystem::_LARGE_INTEGER
			Dorlalix.P5.Interop.ForeSystem._LARGE_INTEGER t;
			t = default(Dorlalix.P5.Interop.ForeSystem._LARGE_INTEGER);
			t.QuadPart = value;
			return t;
		}
	}
	#endregion


	/// -----------------
	/// -----------------
	#region CEnumeratorT...
	[ComVisible(false)]
	internal class CEnumeratorT<T> : IEnumerator<T>
	{
		/// <summary>
		/// The non-generic enumerator being wrapped. MoveNext, Reset and both Current getters all
		/// go to it.
		/// </summary>
		private IEnumerator m_Enumerator;

		object IEnumerator.Current
		{
			get
			{
				object t;
				t = m_Enumerator.Current;
				return t;
			}
		}

		public T Current
		{
			get
			{
				T t;
				// The cast to T fails with an exception if the current element is not a T.
				t = (T) m_Enumerator.Current;
				return t;
			}
		}

		public CEnumeratorT(IEnumerator _Enumerator)
		{
			m_Enumerator = _Enumerator;

		}

		private void OnDispose()
		{
		}


		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			bool result;

			result = m_Enumerator.MoveNext();
			return result;
		}

		public virtual void Reset()
		{
			m_Enumerator.Reset();
		}

		/// <summary>
		/// Disposing runs OnDispose, which does nothing, and leaves m_Enumerator as it is.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				OnDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	#endregion
}
