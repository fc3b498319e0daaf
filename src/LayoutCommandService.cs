/*
 * Holds at most one LayoutCommand per LayoutCommands value and dispatches by that value.
 * InvokeCommand runs the matching command's handlers first, then raises the service's own
 * CommandInvoked event.
 */
using System;
using System.Collections.Generic;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
    public class LayoutCommandService {

      private Dictionary<LayoutCommands, LayoutCommand> commands;

      private event EventHandler onCommandInvoked;

      public LayoutCommandService() {
        this.commands = new Dictionary<LayoutCommands, LayoutCommand>();
        // Subscribing Fallback keeps onCommandInvoked non-null, so InvokeCommand can raise it
        // without a null check.
        this.onCommandInvoked += Fallback;
      }

      public event EventHandler CommandInvoked {
        add { this.onCommandInvoked += value; }
        remove { this.onCommandInvoked -= value; }
      }

      public void AddRange(LayoutCommand[] commands) {
        foreach (LayoutCommand command in commands) {
          this.Add(command);
        }
      }

      public void Add(LayoutCommand command) {
        // Commands are keyed by their Command value, so a second command with the same value
        // throws ArgumentException even if it is a different object. AddRange stops at the first
        // duplicate and keeps the commands added before it.
        if (this.commands.ContainsKey(command.Command)) {
          throw new System.ArgumentException();
        }
        this.commands.Add(command.Command, command);
      }

      public void Remove(LayoutCommand command) {
        // Lookup is by value, so this removes whichever stored command has the same Command, not
        // necessarily this object.
        if (!this.commands.ContainsKey(command.Command)) {
          throw new System.ArgumentException();
        }
        this.commands.Remove(command.Command);
      }

      public bool Contains(LayoutCommand command) {
        return this.commands.ContainsKey(command.Command);
      }

      public void InvokeCommand(LayoutCommands command) {
        // Values with no registered command are ignored, and the service event is not raised.
        if (!this.commands.ContainsKey(command)) {
          return;
        }
        this.commands[command].Invoke();
        this.onCommandInvoked(this, EventArgs.Empty);
      }

      private static void Fallback(Object sender, EventArgs args) {
      }
    }
  }
