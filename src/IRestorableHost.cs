/*
 * A restorable-state provider that also exposes a Changed event.
 */
using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IRestorableHost : IRestorableStateProvider
    {
        event EventHandler Changed;
    }
}
