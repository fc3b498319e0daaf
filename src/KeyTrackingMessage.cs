/*
 * Wraps a single Windows Forms key combination, fixed at construction, as a message.
 */
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
    public class KeyTrackingMessage {

      private Keys keys;

      public KeyTrackingMessage(Keys keys) {
        this.keys = keys;
      }

      public Keys Keys {
        get { return this.keys; }
      }
    }
  }
