/*
 * Exposes the currently selected browsable providers as an array, with a SelectionChanged event.
 */
using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IBrowsableProviderSelector
    {
        IBrowsableProvider[] Selections { get; }

        event EventHandler SelectionChanged;
    }
}
