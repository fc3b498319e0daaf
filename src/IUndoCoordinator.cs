/*
 * Reports whether undo and redo are possible, and performs undo or redo.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IUndoCoordinator
    {
        bool CanUndo { get; }
        bool CanRedo { get; }
        void Undo();
        void Redo();
    }
}
