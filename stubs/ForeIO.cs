// Stand-in for the Fore platform's interop types in Dorlalix.P5.Interop.ForeIO, which can't be
// had here: the members that src/ calls or implements.
namespace Dorlalix.P5.Interop.ForeIO
{
	public enum SeekOrigin
	{
		Beginning = 0,
		Current = 1,
		End = 2
	}

	public interface IIOStream : Dorlalix.P5.Interop.ForeSystem.IIOStreamSys
	{
		int Size { get; set; }
		int Position { get; set; }
		int ReadByte();
		void WriteByte(int _Value);
		int Seek(int _Offset, SeekOrigin _Origin);
		void CopyFrom(IIOStream _Source, int _Count);
	}
}
