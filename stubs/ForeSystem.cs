// Stand-in for the Fore platform's interop types in Dorlalix.P5.Interop.ForeSystem, which can't
// be had here: the members that src/ calls or implements.
namespace Dorlalix.P5.Interop.ForeSystem
{
	/// <summary>
	/// Declares an empty stream interface, the Windows large-integer, file-time and STATSTG
	/// structures, and the method shapes of the COM IStream interface, with no implementation
	/// behind them.
	/// </summary>
	public interface IIOStreamSys
	{
	}

	public struct _LARGE_INTEGER
	{
		public long QuadPart;
	}

	public struct _ULARGE_INTEGER
	{
		public ulong QuadPart;
	}

	public struct _FILETIME
	{
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	public struct tagSTATSTG
	{
		public string pwcsName;
		public uint type;
		public _ULARGE_INTEGER cbSize;
		public _FILETIME mtime;
		public _FILETIME ctime;
		public _FILETIME atime;
		public uint grfMode;
		public uint grfLocksSupported;
		public System.Guid clsid;
		public uint grfStateBits;
	}

	public interface IStream
	{
		void RemoteRead(ref byte _Buffer, uint _Count, ref uint _Read);
		void RemoteWrite(ref byte _Buffer, uint _Count, ref uint _Written);
		void RemoteSeek(_LARGE_INTEGER _Offset, uint _Origin, ref _ULARGE_INTEGER _NewPosition);
		void SetSize(_ULARGE_INTEGER _Size);
		void Commit(uint _Flags);
		void Revert();
		void LockRegion(_ULARGE_INTEGER _Offset, _ULARGE_INTEGER _Size, uint _LockType);
		void UnlockRegion(_ULARGE_INTEGER _Offset, _ULARGE_INTEGER _Size, uint _LockType);
		void Stat(ref tagSTATSTG _Stat, uint _Flags);
		void Clone(ref IStream _Clone);
	}
}
