/*
 * A browsable, transactional edit object for a background whose Size can be set.
 */
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface ITransactionalBackground : IBrowsable, ITransactional
    {
        Size Size { get; set; }
    }
}
