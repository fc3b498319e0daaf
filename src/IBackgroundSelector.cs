/*
 * Selects a background either directly or by rectangle, and exposes a SelectionChanged event.
 */
using System;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IBackgroundSelector
    {
        void Select(IBackground target);

        void Select(Rectangle selection);

        event EventHandler SelectionChanged;
    }
}
