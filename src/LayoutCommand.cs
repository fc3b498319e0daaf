/*
 * Binds one LayoutCommands value to an event that Invoke raises synchronously on the calling
 * thread.
 */
using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
    public class LayoutCommand {

      private event EventHandler onCommandInvoked;

      private LayoutCommands command;

      public LayoutCommand(LayoutCommands command) {
        this.command = command;
        // The empty Fallback handler keeps the delegate non-null, so Invoke works even with no
        // other subscribers, or after all of them are removed.
        this.onCommandInvoked += Fallback;
      }

      public event EventHandler CommandInvoked {
        add { this.onCommandInvoked += value; }
        remove { this.onCommandInvoked -= value; }
      }

      public LayoutCommands Command {
        get { return this.command; }
      }

      public void Invoke() {
        this.onCommandInvoked(this, EventArgs.Empty);
      }

      private void Fallback(Object sender, EventArgs args) {
      }
    }
  }
