/*
 * A browsable, transactional edit object for a masked sprite, with location, bounds, snap
 * coordinates and a settable TabIndex.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface ITransactionalMaskedSprite : IBrowsable, ITransactional, ISnap
    {
        Point Location { get; set; }

        Rectangle Bounds { get; }

        int TabIndex { get; set; }
    }
}
