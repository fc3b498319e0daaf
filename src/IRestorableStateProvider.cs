/*
 * Produces an IRestorableState through CreateRestorable so it can be restored later.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IRestorableStateProvider
    {
        IRestorableState CreateRestorable();
    }
}
