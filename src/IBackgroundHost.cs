/*
 * Exposes the current background and a Changed event for its observers.
 */
using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IBackgroundHost
    {
        IBackground Background { get; }

        event EventHandler Changed;
    }
}
