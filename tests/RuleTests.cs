/*
 * Tests the designer's pieces one by one against worked numbers: grid snapping, pane sizing, undo
 * depth, tab-ordered flushing, alignment data, right-aligned layout, the command service, mouse
 * tracking, distribution and the property window. Panes and parameters are built with Pane.Add.
 * The last test runs the modal designer and works it from a timer through Dialog.WhenShown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;
using Agilent.B1500.Test.Creation.ApplicationTest.Design.Editors;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;
using Xunit;

/// <summary>The rules that the designer rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Each edge is a separate settable value, so a snap's effect on one edge can be read back on
    /// its own.
    /// </summary>
    private class Spot : ISnap
    {
        public int Left { get; set; }
        public int Center { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Middle { get; set; }
        public int Bottom { get; set; }
    }

    [Fact]
    public void Snapper_KeepsTheGridWithin5To100AndTellsOnlyOfAChange()
    {
        var snapper = new Snapper();
        int changes = 0;
        snapper.Changed += (sender, args) => changes++;
        // Both sizes fall outside 5 to 100, and the expected result clamps (3, 200) to (5, 100).
        snapper.GridSize = new Size(3, 200);
        Assert.Equal(new Size(5, 100), snapper.GridSize);
        // (2, 500) clamps to the same (5, 100), so no second Changed event is expected.
        snapper.GridSize = new Size(2, 500);
        Assert.Equal(1, changes);
    }

    [Fact]
    public void Snapper_RoundsHalvesToEvenAndNextLineStepsMoveAtLeastOneLine()
    {
        var snapper = new Snapper();
        // The expected values imply a grid of 8. Left 12 is 1.5 lines and Top 20 is 2.5 lines;
        // rounding half to even gives 2 lines for each, so both become 16.
        Assert.Equal(new Point(16, 16), snapper.GetSnapPoint(new Spot { Left = 12, Top = 20 }));
        var spots = new[] { new Spot { Top = 13 }, new Spot { Top = 11 }, new Spot { Top = 16 } };
        // 13 and 11 go up to 8. 16 is already on a line, so it still moves a full line to 8.
        snapper.SnapToNextTop(spots);
        Assert.Equal(new[] { 8, 8, 8 }, spots.Select(s => s.Top));
        // All three sit on 8, so each moves a full line down to 16.
        snapper.SnapToNextBottom(spots);
        Assert.Equal(new[] { 16, 16, 16 }, spots.Select(s => s.Top));
        var right = new[] { new Spot { Left = 13 }, new Spot { Left = 16 } };
        // 13 goes to the next line at 16. 16 is on a line, so it moves on to 24.
        snapper.SnapToNextRight(right);
        Assert.Equal(new[] { 16, 24 }, right.Select(s => s.Left));
    }

    [Fact]
    public void PaneSize_IsAtLeastTheDefaultGrowsForParametersAndIsClamped()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        var far = Pane.Add(set, "Far", 700, 10, 60, false, false);
        var edge = Pane.Add(set, "Edge", 3990, 500, 60, false, false);
        using (var ui = new TestParameterPaneUI(null))
        {
            // The UI was made with no parameters, so it has the default size.
            Assert.Equal(new Size(658, 382), ui.Size);
            // Far spans 700 to 760, so the width grows past its right edge while the height stays
            // at the default.
            ui.Add(UI(far));
            Assert.Equal(382, ui.Size.Height);
            Assert.True(ui.Size.Width > 760);
            // Edge spans 3990 to 4050, so the width is clamped to 4000. Its top of 500 raises the
            // height to 520.
            ui.Add(UI(edge));
            Assert.Equal(new Size(4000, 520), ui.Size);
            // Width 0 is raised to 1, and height 5000 is cut to 4000.
            ui.Size = new Size(0, 5000);
            Assert.Equal(new Size(1, 4000), ui.Size);
        }
    }

    [Fact]
    public void Undo_KeepsTenStepsAndANewChangeDropsTheRedoSteps()
    {
        using (var pane = new Pane())
        {
            pane.Click(pane[0]);
            // Alpha starts at X 16 and moves 8 per key press, which would take it to 112.
            for (int i = 0; i < 12; i++) pane.Command(LayoutCommands.KeyMoveRight);
            // Only ten steps are kept, so ten undos leave the first two moves in place: 16 + 2 × 8
            // = 32.
            for (int i = 0; i < 10; i++) pane.View.Undo.Undo();
            Assert.False(pane.View.Undo.CanUndo);
            Assert.Equal(32, pane[0].X);
            pane.View.Undo.Redo();
            Assert.Equal(40, pane[0].X);
            // A new change after an undo drops the remaining redo steps.
            pane.Command(LayoutCommands.KeyMoveDown);
            Assert.False(pane.View.Undo.CanRedo);
            pane.View.Undo.Undo();
            // Undoing the down move leaves X at 40 and Y back at 16.
            Assert.Equal(new Point(40, 16), new Point(pane[0].X, pane[0].Y));
        }
    }

    [Fact]
    public void Flush_ListsTheRequiredParametersInTabOrderAndTellsOfAChangedOrder()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        var a = Pane.Add(set, "A", 0, 0, 60, false, false);
        var b = Pane.Add(set, "B", 0, 40, 60, false, false);
        Pane.Add(set, "Optional", 0, 80, 60, false, true);
        using (var coordinator = new TestParameterPaneCoordinator(set, new ParameterUIProvider()))
        {
            coordinator.Flush();
            // The optional parameter is left out of the list.
            Assert.Equal(new IParameter[] { a, b }, coordinator.Parameters.Select(d => d.Model));
            Assert.False(coordinator.ParameterOrderChanged);
            // Giving A tab index 5 puts it after B.
            coordinator.UI.ParameterUIs[0].TabIndex = 5;
            coordinator.Flush();
            Assert.Equal(new IParameter[] { b, a }, coordinator.Parameters.Select(d => d.Model));
            Assert.True(coordinator.ParameterOrderChanged);
        }
        var ahead = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        Pane.Add(ahead, "Optional", 0, 80, 60, false, true);
        var c = Pane.Add(ahead, "C", 0, 0, 60, false, false);
        using (var coordinator = new TestParameterPaneCoordinator(ahead, new ParameterUIProvider()))
        {
            coordinator.Flush();
            Assert.Equal(new IParameter[] { c }, coordinator.Parameters.Select(d => d.Model));
            // C keeps its place among the required parameters even though it follows an optional
            // one in the set.
            Assert.False(coordinator.ParameterOrderChanged, "an optional parameter ahead changes no order");
        }
    }

    [Fact]
    public void ParameterData_TruncatesPositionsAndFlushWritesWholeNumbersAndThePivot()
    {
        var parameter = new Parameter("P");
        parameter.Alignment.Left = new QualifiedDoubleBase(12.7);
        parameter.Alignment.Top = new QualifiedDoubleBase(-3.5);
        parameter.Alignment.Width = new QualifiedDoubleBase(80.9);
        parameter.Alignment.Pivot = ParameterAlignmentPivot.RightOrBottom;
        var data = new ParameterData(parameter, 0);
        // Truncation goes toward zero: 12.7 gives 12, -3.5 gives -3 rather than -4, and 80.9 gives
        // 80.
        Assert.Equal(new[] { 12, -3, 80 }, new[] { data.X, data.Y, data.FieldWidth });
        // The RightOrBottom pivot reads as Align being true.
        Assert.True(data.Align);
        data.Align = false;
        var target = new Parameter("T");
        // Writes whole numbers, and Top is written as an IntegralQualifiedDouble. Align being
        // false writes the LeftOrTop pivot.
        data.Flush(target);
        Assert.IsType<IntegralQualifiedDouble>(target.Alignment.Top);
        Assert.Equal(new[] { 12.0, -3.0, 80.0 }, new[] { target.Alignment.Left.Value, target.Alignment.Top.Value, target.Alignment.Width.Value });
        Assert.Equal(ParameterAlignmentPivot.LeftOrTop, target.Alignment.Pivot);
    }

    [Fact]
    public void ParameterUI_RightAlignedPlacesTheFieldAtXAndTheLabelLeftOfIt()
    {
        var parameter = new Parameter("Label");
        parameter.Alignment.Left = new IntegralQualifiedDouble(100);
        parameter.Alignment.Width = new IntegralQualifiedDouble(120);
        parameter.Alignment.Pivot = ParameterAlignmentPivot.RightOrBottom;
        var ui = UI(parameter);
        // The label's width is whatever the control has beyond the 120-pixel field.
        int label = ui.Surface.Control.Width - 120;
        // X 100 marks the field's left edge, so the control starts a label's width further left.
        Assert.Equal(100 - label, ui.Location.X);
        // Right is 100 + 120 = 220, and Center is 100 + 60 = 160.
        Assert.Equal(220, ui.Right);
        Assert.Equal(160, ui.Center);
        ui.Right = 300;
        // Setting Right to 300 puts the field's left edge at 300 - 120 = 180.
        Assert.Equal(180, ui.X);
        ui.Align = false;
        // Without alignment, Right and Center measure from X across the whole control.
        Assert.Equal(180 + ui.Surface.Control.Width, ui.Right);
        Assert.Equal(180 + ui.Surface.Control.Width / 2, ui.Center);
    }

    [Fact]
    public void CommandService_RefusesADuplicateAndIgnoresAnUnknownCommand()
    {
        var service = new LayoutCommandService();
        int invoked = 0;
        service.CommandInvoked += (sender, args) => invoked++;
        // The first AlignLeft is still held after the duplicate throws, as the next assertion
        // expects.
        Assert.Throws<ArgumentException>(() => service.AddRange(new[] { new LayoutCommand(LayoutCommands.AlignLeft), new LayoutCommand(LayoutCommands.AlignLeft) }));
        Assert.True(service.Contains(new LayoutCommand(LayoutCommands.AlignLeft)));
        // AlignRight was never added, so invoking it raises no event.
        service.InvokeCommand(LayoutCommands.AlignRight);
        Assert.Equal(0, invoked);
    }

    [Fact]
    public void MouseTracker_ClicksDragsPastTheThresholdAndCancels()
    {
        var tracker = new MouseTracker();
        var seen = new List<string>();
        tracker.Tracking += (sender, args) => seen.Add(args.Tracking + " " + args.Position.X);
        tracker.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        // A 4-pixel move raises nothing, and the 10-pixel move to 20 begins a drag reported at the
        // press point, 10.
        tracker.MouseMove(new MouseEventArgs(MouseButtons.Left, 0, 14, 10, 0));
        tracker.MouseMove(new MouseEventArgs(MouseButtons.Left, 0, 20, 10, 0));
        tracker.MouseMove(new MouseEventArgs(MouseButtons.Left, 0, 25, 10, 0));
        tracker.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, 30, 10, 0));
        // A right-button press adds nothing to the expected list.
        tracker.MouseDown(new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
        tracker.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, 40, 10, 0));
        tracker.MouseMove(new MouseEventArgs(MouseButtons.Left, 0, 60, 10, 0));
        // Cancel is reported with position 0, and the following release adds nothing.
        tracker.Cancel();
        tracker.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, 70, 10, 0));
        Assert.Equal(new[] { "Click 10", "DragBegin 10", "DragMove 25", "DragEnd 30", "Click 40", "DragBegin 40", "Cancel 0" }, seen);
    }

    [Fact]
    public void Distribute_PutsOverlappingParametersSideBySide()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        // Lefts 0, 10 and 20 with width 80 overlap horizontally.
        for (int i = 0; i < 3; i++) Pane.Add(set, "P" + i, i * 10, i * 40, 80, false, false);
        using (var coordinator = new TestParameterPaneCoordinator(set, new ParameterUIProvider()))
        using (var propertyUI = new PropertyUI())
        using (var view = new TestParameterPaneView(coordinator.UI, propertyUI))
        {
            view.Command.InvokeCommand(LayoutCommands.SelectAll);
            view.Command.InvokeCommand(LayoutCommands.DistributeHorizontally);
            var uis = coordinator.UI.ParameterUIs;
            // The first parameter starts at 0, and each next one starts where the previous one
            // ends.
            Assert.Equal(0, uis[0].Bounds.Left);
            Assert.Equal(uis[0].Bounds.Right, uis[1].Bounds.Left);
            Assert.Equal(uis[1].Bounds.Right, uis[2].Bounds.Left);
        }
    }

    [Fact]
    public void PropertyWindow_ClosedByTheUserHidesAndTheViewMenuShowsItAgain()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        Pane.Add(set, "A", 0, 0, 60, false, false);
        var seen = new List<bool>();
        // Run shows the designer modally. The WhenShown action works on that dialog from a timer,
        // and setting DialogResult ends Run.
        using (var coordinator = new DesignCoordinator(set, new ParameterUIProvider()))
        using (Dialog.WhenShown(ui =>
        {
            seen.Add(ui.PropertyUI.Visible);
            ui.PropertyUI.Close();
            // A closed window counts as hidden whether it was hidden or disposed.
            seen.Add(ui.PropertyUI.Visible || ui.PropertyUI.IsDisposed);
            Dialog.Menu(ui, "&Property").PerformClick();
            seen.Add(ui.PropertyUI.Visible);
            ui.DialogResult = DialogResult.OK;
        }))
        {
            coordinator.Run();
        }
        // Checked after disposal, so a dialog left open by the watchdog fails the test before this
        // line.
        Assert.Equal(new[] { true, false, true }, seen);
    }

    /// <summary>
    /// Builds a single ParameterUI at index 0 with an editor from a fresh provider.
    /// </summary>
    private static ParameterUI UI(IParameter parameter) =>
        new ParameterUI(new ParameterData(parameter, 0), new ParameterUIProvider().Create(parameter));
}
