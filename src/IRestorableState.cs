/*
 * Represents a saved state that a caller puts back by calling Restore.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IRestorableState
    {
        void Restore();
    }
}
