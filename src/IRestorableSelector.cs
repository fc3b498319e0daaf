/*
 * A restorable-state provider that also exposes a SelectionChanged event.
 */
using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IRestorableSelector : IRestorableStateProvider
    {
        event EventHandler SelectionChanged;
    }
}
