/*
 * Creates an ITransactional whose pending changes are applied through Update and Commit.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface ITransactionalProvider
    {
        ITransactional CreateTransactional();
    }
}
