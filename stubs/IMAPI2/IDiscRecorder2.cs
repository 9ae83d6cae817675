// Stand-in for the IMAPI2 disc recorder interop (a Windows COM device API): the type only, as no member of it is called.
namespace IMAPI2.Interop
{
    public interface IDiscRecorder2
    {
    }
}
