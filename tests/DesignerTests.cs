/*
 * Drives the designer end to end with xUnit. Some tests run the real modal dialog through
 * DesignCoordinator.Run and act on it from a Dialog.WhenShown callback. Most work on a Pane, which
 * the tests use as three parameters with their viewport, selection, commands, mouse input and
 * property edits. Mouse input goes in as MouseTracking steps and keys as KeyTrackingMessage
 * objects. Results are checked as positions, tab indexes, property values or pixels of a rendered
 * image, and the pixel checks rely on the stub editors painting a white value field 20 pixels high
 * after the label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;
using Agilent.B1500.Test.Creation.ApplicationTest.Design.Editors;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;
using Xunit;

/// <summary>What the designer does for its caller, one test each, through the code as DesignCoordinator joins it.</summary>
public class DesignerTests
{
    /// <summary>
    /// A point in the default pane that no editor covers; clicking it clears the selection, after
    /// which the property window shows the pane's own properties, as the click test checks.
    /// </summary>
    private static readonly Point Empty = new Point(600, 350);

    [Fact]
    public void OpenDrawsTheRequiredEditorsOverTheDiagramAndGrid()
    {
        // The diagram is a 200-pixel white picture with a red 40-pixel square from 150 to 190 on
        // both axes, saved to a temporary file for the loader.
        string diagram = Path.Combine(Path.GetTempPath(), "diagram.png");
        using (var picture = new Bitmap(200, 200))
        {
            using (var graphics = Graphics.FromImage(picture)) { graphics.Clear(Color.White); graphics.FillRectangle(Brushes.Red, 150, 150, 40, 40); }
            picture.Save(diagram);
        }
        var set = new ParameterDefinitionSet(new DiagramLoader(diagram));
        Pane.Add(set, "Alpha", 16, 16, 80, false, false);
        Pane.Add(set, "Far", 700, 400, 60, false, false);
        // Far lies beyond the default pane size and Hidden is optional; the assertions below check
        // that the pane grows to hold the first and does not draw the second.
        Pane.Add(set, "Hidden", 100, 100, 60, false, true);
        Bitmap shown = null;
        Size size = Size.Empty;
        using (var coordinator = new DesignCoordinator(set, new ParameterUIProvider()))
        using (Dialog.WhenShown(ui =>
        {
            // The first selection of the property window is read through TypeDescriptor for its
            // Size, the pane size once the dialog is open.
            size = (Size)System.ComponentModel.TypeDescriptor.GetProperties(ui.PropertyUI.Selections[0])["Size"].GetValue(ui.PropertyUI.Selections[0]);
            var port = ui.TestPararameterViewPort;
            shown = new Bitmap(port.Width, port.Height);
            port.DrawToBitmap(shown, new Rectangle(Point.Empty, port.Size));
            // Setting DialogResult on a modal form closes it, which lets Run return.
            ui.DialogResult = DialogResult.OK;
        }))
        {
            coordinator.Run();
        }
        // Far's editor starts at 700,400 and is 20 pixels high, so the height comes to exactly
        // 420; its width is 60 plus its label, so the pane must be wider than 760.
        Assert.True(size.Width > 760 && size.Height == 420, "the pane grows to hold Far: " + size);
        // Row 26 crosses Alpha's field, which spans rows 16 to 35; a white run longer than 70 of
        // its 80 pixels shows the field was painted there.
        Assert.True(WhiteRun(shown, 26, 0, 300) > 70, "Alpha's field is drawn at its place");
        // Row 110 crosses where the optional Hidden editor's field would be, and the test expects
        // no white pixel at all from column 90 to 300.
        Assert.Equal(0, WhiteRun(shown, 110, 90, 300));
        // The point 171,173 lies inside the diagram's red square.
        Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(171, 173).ToArgb());
        // 48 is a multiple of the 8-pixel grid step that the snapping tests show, so a black grid
        // point is expected there; 52 lies between grid points.
        Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(48, 48).ToArgb());
        Assert.NotEqual(Color.Black.ToArgb(), shown.GetPixel(52, 52).ToArgb());
    }

    [Fact]
    public void NullArgumentsThrow()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        // Each constructor argument is checked on its own.
        Assert.Throws<ArgumentNullException>(() => new DesignCoordinator(null, new ParameterUIProvider()));
        Assert.Throws<ArgumentNullException>(() => new DesignCoordinator(set, null));
    }

    [Fact]
    public void ClickBandEmptyClickAndSelectAllSelect()
    {
        using (var pane = new Pane())
        {
            pane.Click(pane[1]);
            // Selected gives one X position per selected parameter; 200 is Beta's.
            Assert.Equal(new[] { 200 }, pane.Selected);
            pane.Mouse(MouseTracking.Click, Empty);
            Assert.Empty(pane.Selected);
            // After the empty click, the property window shows the pane, whose Size matches the
            // view.
            Assert.Equal(pane.View.Size, pane.Shown("Size"));
            SelectAlphaAndBetaByBand(pane);
            Assert.Equal(new[] { 16, 200 }, pane.Selected);
            using (var image = pane.Render())
            {
                // Each pixel is taken 2 pixels inside the bottom-left corner; the primary
                // selection, another selected editor and an unselected one must all be marked
                // differently.
                Color primary = image.GetPixel(pane[0].Bounds.Left + 2, pane[0].Bounds.Bottom - 2);
                Color other = image.GetPixel(pane[1].Bounds.Left + 2, pane[1].Bounds.Bottom - 2);
                Color none = image.GetPixel(pane[2].Bounds.Left + 2, pane[2].Bounds.Bottom - 2);
                Assert.NotEqual(none, other);
                Assert.NotEqual(other, primary);
            }
            pane.Command(LayoutCommands.SelectAll);
            // SelectAll reaches all three parameters.
            Assert.Equal(3, pane.Selected.Length);
        }
    }

    [Fact]
    public void DragMovesTheSelectionAndSnapsOnDropACancelMovesNothing()
    {
        using (var pane = new Pane())
        {
            SelectAlphaAndBetaByBand(pane);
            Point start = Pane.Inside(pane[1]);
            pane.Mouse(MouseTracking.DragBegin, start);
            pane.Mouse(MouseTracking.DragMove, new Point(start.X + 32, start.Y + 16));
            // While dragging by 32,16, the preview turns this pixel black before anything is
            // dropped.
            using (var image = pane.Render()) Assert.Equal(Color.Black.ToArgb(), image.GetPixel(232, 186).ToArgb());
            // Cancel removes the preview and leaves Alpha at 16,16.
            pane.Mouse(MouseTracking.Cancel, Point.Empty);
            using (var image = pane.Render()) Assert.NotEqual(Color.Black.ToArgb(), image.GetPixel(232, 186).ToArgb());
            Assert.Equal(new Point(16, 16), new Point(pane[0].X, pane[0].Y));

            pane.Mouse(MouseTracking.DragBegin, start);
            // The point 299 lies at the right edge of a 300-pixel-wide area, so auto-scroll
            // returns a positive horizontal step.
            Assert.True(pane.View.ProcessAutoScroll(new Rectangle(0, 0, 300, 200), new Point(299, 100)).X > 0, "the view scrolls near its edge");
            pane.Mouse(MouseTracking.Cancel, Point.Empty);

            pane.Mouse(MouseTracking.DragBegin, start);
            // Only the drop position counts: 27,11 takes Alpha from 16,16 to 43,27, which snaps to
            // 40,24, and Beta from 200,160 to 227,171, which snaps to 224,168.
            pane.Mouse(MouseTracking.DragMove, new Point(start.X + 13, start.Y + 5));
            pane.Mouse(MouseTracking.DragEnd, new Point(start.X + 27, start.Y + 11));
            Assert.Equal(new Point(40, 24), new Point(pane[0].X, pane[0].Y));
            Assert.Equal(new Point(224, 168), new Point(pane[1].X, pane[1].Y));
        }
    }

    [Fact]
    public void ArrowsStepToTheNextGridLineOrOnePixelWithoutSnapping()
    {
        using (var pane = new Pane())
        {
            pane.Click(pane[1]);
            // With snapping on, Right and Up move Beta from 200,160 to the next grid lines, 208
            // and 152.
            pane.View.ProcessKeyMessage(new KeyTrackingMessage(Keys.Right));
            pane.View.ProcessKeyMessage(new KeyTrackingMessage(Keys.Up));
            Assert.Equal(new Point(208, 152), new Point(pane[1].X, pane[1].Y));
            // The click on empty space clears the selection, so SnapToGrid is edited on the pane
            // itself.
            pane.Mouse(MouseTracking.Click, Empty);
            pane.Edit("SnapToGrid", false);
            pane.Click(pane[1]);
            // Without snapping, each arrow moves one pixel: 208 to 207 and 152 to 153.
            pane.View.ProcessKeyMessage(new KeyTrackingMessage(Keys.Left));
            pane.View.ProcessKeyMessage(new KeyTrackingMessage(Keys.Down));
            Assert.Equal(new Point(207, 153), new Point(pane[1].X, pane[1].Y));
        }
    }

    [Theory]
    [InlineData(LayoutCommands.AlignLeft, "Left")]
    [InlineData(LayoutCommands.AlignCenter, "Center")]
    [InlineData(LayoutCommands.AlignRight, "Right")]
    [InlineData(LayoutCommands.AlignTop, "Top")]
    [InlineData(LayoutCommands.AlignMiddle, "Middle")]
    [InlineData(LayoutCommands.AlignBottom, "Bottom")]
    public void AlignLinesTheSelectionUpWithThePrimary(LayoutCommands command, string edge)
    {
        using (var pane = new Pane())
        {
            // Clicking pane[2], selecting all and clicking pane[2] again keeps all three selected,
            // with pane[2] as the one the assertion expects the others to line up with.
            pane.Click(pane[2]);
            pane.Command(LayoutCommands.SelectAll);
            pane.Click(pane[2]);
            int expected = Edge(pane[2], edge);
            // Guards against a pass by coincidence: Alpha must start on a different edge value.
            Assert.NotEqual(expected, Edge(pane[0], edge));
            pane.Command(command);
            Assert.All(pane.Coordinator.UI.ParameterUIs, target => Assert.Equal(expected, Edge(target, edge)));
        }
    }

    [Fact]
    public void AlignToGridSnapsOneParameter()
    {
        using (var pane = new Pane())
        {
            pane.Click(pane[1]);
            pane.Edit("X", 203);
            pane.Edit("Y", 165);
            // 203 and 165 are off the grid; the nearest multiples of 8 are 200 and 168.
            pane.Command(LayoutCommands.AlignToGrid);
            Assert.Equal(new Point(200, 168), new Point(pane[1].X, pane[1].Y));
        }
    }

    [Fact]
    public void DistributeLeavesEqualGapsBetweenFirstAndLast()
    {
        using (var pane = new Pane())
        {
            pane.Command(LayoutCommands.SelectAll);
            Rectangle first = pane[0].Bounds, last = pane[2].Bounds;
            pane.Command(LayoutCommands.DistributeHorizontally);
            int gap1 = pane[1].Bounds.Left - pane[0].Bounds.Right, gap2 = pane[2].Bounds.Left - pane[1].Bounds.Right;
            // The gaps may differ by one pixel from integer rounding; Alpha keeps its left edge
            // and the last editor's right edge moves by at most one pixel.
            Assert.InRange(gap1 - gap2, -1, 1);
            Assert.Equal(first.Left, pane[0].Bounds.Left);
            Assert.InRange(pane[2].Bounds.Right - last.Right, -1, 1);
            pane.Command(LayoutCommands.DistributeVertically);
            // Vertically, pane[2] is the middle one; its top lands at 88, halfway between 16 and
            // 160.
            Assert.Equal(new[] { 16, 88, 160 }, new[] { pane[0].Y, pane[2].Y, pane[1].Y });
        }
    }

    [Fact]
    public void CentreMovesTheSelectionToThePanesMiddle()
    {
        using (var pane = new Pane())
        {
            pane.Click(pane[1]);
            pane.Command(LayoutCommands.CentralizeHorizontally);
            pane.Command(LayoutCommands.CnetralizeVertically);
            Rectangle bounds = pane[1].Bounds;
            Assert.Equal(658 / 2, bounds.X + bounds.Width / 2);
            Assert.Equal(382 / 2, bounds.Y + bounds.Height / 2);
        }
    }

    [Fact]
    public void TabOrderRenumbersEveryParameter()
    {
        using (var pane = new Pane())
        {
            pane.Command(LayoutCommands.LefttoRight);
            // TabIndex is read in the order of ParameterUIs; left to right puts pane[2] before
            // pane[1], while top to bottom gives 0, 1, 2.
            Assert.Equal(new[] { 0, 2, 1 }, pane.Coordinator.UI.ParameterUIs.Select(p => p.TabIndex));
            pane.Command(LayoutCommands.ToptoBottom);
            Assert.Equal(new[] { 0, 1, 2 }, pane.Coordinator.UI.ParameterUIs.Select(p => p.TabIndex));
        }
    }

    [Fact]
    public void PropertyWindowEditsParametersAndThePane()
    {
        using (var pane = new Pane())
        {
            // Alpha's whole control width, label included, before its field is widened from 80 to
            // 150.
            int controlWidth = pane[0].Surface.Control.Width;
            pane.Click(pane[0]);
            pane.Edit("X", 50);
            pane.Edit("Width", 150);
            Assert.Equal(50, pane[0].X);
            // The stub editor grows by the change in its field and keeps its label, so both the
            // bounds and the captured image widen by 70.
            Assert.Equal(controlWidth + 70, pane[0].Bounds.Width);
            Assert.Equal(controlWidth + 70, pane[0].Render(Rectangle.Empty).Width);
            // After a direct Width change, UpdateImage is called before the rendered width is
            // compared with the bounds.
            pane[1].Width = 150;
            pane[1].UpdateImage();
            Assert.Equal(pane[1].Bounds.Width, pane[1].Render(Rectangle.Empty).Width);

            int sizeChanges = 0, imageChanges = 0;
            pane.View.SizeChanged += (sender, args) => sizeChanges++;
            pane.View.ImageChanged += (sender, args) => imageChanges++;
            pane.Mouse(MouseTracking.Click, Empty);
            // 5000,0 is out of range, so the pane clamps it to 4000,1 and raises SizeChanged once.
            pane.Edit("Size", new Size(5000, 0));
            Assert.Equal(new Size(4000, 1), pane.View.Size);
            Assert.Equal(1, sizeChanges);
            // GridSize is clamped the same way, 2,200 becoming 5,100.
            pane.Edit("GridSize", new Size(2, 200));
            pane.Edit("DrawGrid", false);
            Assert.Equal(new Size(5, 100), pane.Shown("GridSize"));
            Assert.Equal(false, pane.Shown("DrawGrid"));
            // The three edits above must redraw the view at least three times in all.
            Assert.True(imageChanges >= 3, "the view is redrawn after each edit");
            // With nothing selected, the window holds a single object; Size is set on it through
            // TypeDescriptor and then through Edit, and the view ends at 700,400.
            object root = pane.PropertyUI.Selections.Single();
            System.ComponentModel.TypeDescriptor.GetProperties(root)["Size"].SetValue(root, new Size(700, 400));
            pane.Edit("Size", new Size(700, 400));
            Assert.Equal(new Size(700, 400), pane.View.Size);
        }
    }

    [Fact]
    public void UndoAndRedoFollowTheEditMenu()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        Pane.Add(set, "Alpha", 16, 16, 80, false, false);
        var enabled = new List<string>();
        using (var coordinator = new DesignCoordinator(set, new ParameterUIProvider()))
        using (Dialog.WhenShown(ui =>
        {
            Action open = () =>
            {
                // Opening the Edit menu raises the dialog's Edit event, so Undo and Redo are
                // refreshed before they are read.
                Dialog.Menu(ui, "&Edit").ShowDropDown();
                enabled.Add(Dialog.Menu(ui, "&Undo").Enabled + " " + Dialog.Menu(ui, "&Redo").Enabled);
                Dialog.Menu(ui, "&Edit").HideDropDown();
            };
            open();
            Dialog.Menu(ui, "Select &All").PerformClick();
            open();
            Dialog.Menu(ui, "&Undo").PerformClick();
            open();
            ui.DialogResult = DialogResult.OK;
        }))
        {
            coordinator.Run();
        }
        // Before any change nothing can be undone, Select All counts as an undoable step, and
        // undoing it leaves Redo as the only enabled item.
        Assert.Equal(new[] { "False False", "True False", "False True" }, enabled);
    }

    [Fact]
    public void ALargerPaneScrollsAndTheScrolledPartIsDrawn()
    {
        using (var pane = new Pane())
        using (var form = new Form { ClientSize = new Size(300, 200) })
        {
            var port = new VirtualViewPort { Dock = DockStyle.Fill };
            form.Controls.Add(port);
            using (var image = new Bitmap(10, 10))
            using (var graphics = Graphics.FromImage(image))
            {
                // A port shrunk below its scroll bars, then a one-pixel port scrolled past the pane.
                pane.View.Render(graphics, new Rectangle(0, 0, 84, -11), true);
                pane.View.Render(graphics, new Rectangle(pane.View.Size.Width, 0, 1, 10), true);
            }
            // The pane is larger than the 300-by-200 form, so both scroll bars appear; the check
            // looks at the visibility of their parents.
            port.SetView(pane.View);
            form.Show();
            var bar = Dialog.Descendants(port).OfType<HScrollBar>().Single();
            Assert.True(bar.Parent.Visible && Dialog.Descendants(port).OfType<VScrollBar>().Single().Parent.Visible);
            // Scrolling 150 pixels to the right shifts Beta's field left by the same amount in the
            // port.
            bar.Value = 150;
            using (var shown = new Bitmap(port.Width, port.Height))
            {
                port.DrawToBitmap(shown, new Rectangle(Point.Empty, port.Size));
                Rectangle beta = pane[1].Bounds;
                Assert.Equal(Color.White.ToArgb(), shown.GetPixel(beta.Right - 10 - 150, beta.Top + 10).ToArgb());
            }
            form.Close();
        }
    }

    [Fact]
    public void OkSavesThePositionsAndTheTabOrder()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        var alpha = Pane.Add(set, "Alpha", 16.7, 16.2, 80, false, false);
        var beta = Pane.Add(set, "Beta", 200, 160, 120, false, false);
        var gamma = Pane.Add(set, "Gamma", 400, 64, 100, true, false);
        using (var coordinator = new DesignCoordinator(set, new ParameterUIProvider()))
        {
            using (Dialog.WhenShown(ui =>
            {
                // Sets the left-to-right tab order, then presses OK; Run returns true once the
                // dialog closes.
                Dialog.Menu(ui, "Tab Order Le&ft to Right").PerformClick();
                Dialog.Button(ui, button => button.DialogResult == DialogResult.OK).PerformClick();
            }))
            {
                Assert.True(coordinator.Run());
            }
            // The new tab order gives alpha, gamma, beta, which differs from the order of adding,
            // so TestParameterOrderChanged is true.
            Assert.Equal(new IParameter[] { alpha, gamma, beta }, coordinator.TestParameters.Select(d => d.Model));
            Assert.True(coordinator.TestParameterOrderChanged);
        }
        // After OK, positions are written back as whole numbers, 16.7 and 16.2 becoming 16, and
        // each pivot stays as it was.
        Assert.IsType<IntegralQualifiedDouble>(alpha.Alignment.Left);
        Assert.Equal(new[] { 16.0, 16.0, 80.0 }, new[] { alpha.Alignment.Left.Value, alpha.Alignment.Top.Value, alpha.Alignment.Width.Value });
        Assert.Equal(ParameterAlignmentPivot.RightOrBottom, gamma.Alignment.Pivot);
        Assert.Equal(ParameterAlignmentPivot.LeftOrTop, beta.Alignment.Pivot);
    }

    [Fact]
    public void CancelAsksAndOnlyAConfirmedCancelClosesWithoutSaving()
    {
        var set = new ParameterDefinitionSet(new DiagramLoader(string.Empty));
        var alpha = Pane.Add(set, "Alpha", 16.7, 16, 80, false, false);
        var captions = new List<string>();
        bool keptOpen = false, shownAgain = false;
        using (var coordinator = new DesignCoordinator(set, new ParameterUIProvider()))
        {
            // Two confirmations are answered in turn, Cancel and then OK, and their captions are
            // recorded.
            using (Dialog.Answer(captions, DialogResult.Cancel, DialogResult.OK))
            using (Dialog.WhenShown(ui =>
            {
                Dialog.Menu(ui, "Select &All").PerformClick();
                Dialog.Menu(ui, "Align to &Grid").PerformClick();
                // The first confirmation is answered Cancel, so the dialog stays visible; closing
                // it then asks again, and the OK answer lets it close.
                Dialog.Button(ui, button => button.Text == "Cancel").PerformClick();
                keptOpen = ui.Visible;
                ui.Close();
            }))
            {
                Assert.False(coordinator.Run());
            }
            // A second Run after the confirmed cancel returns false without showing the dialog.
            using (Dialog.WhenShown(ui => { shownAgain = true; ui.DialogResult = DialogResult.OK; }))
            {
                Assert.False(coordinator.Run());
            }
        }
        string caption = new ResourceManager(typeof(DesignCoordinator)).GetString("EditOfLayoutCancellationInstruction.NlsMessage");
        Assert.Equal(new[] { caption, caption }, captions);
        Assert.True(keptOpen);
        Assert.False(shownAgain);
        // Align to Grid moved Alpha inside the dialog, yet its stored Left is still 16.7 because
        // nothing was saved.
        Assert.Equal(16.7, alpha.Alignment.Left.Value);
    }

    private static void SelectAlphaAndBetaByBand(Pane pane)
    {
        // A band from 10,10 to 250,165 takes in Alpha and Beta but not the third parameter.
        pane.Mouse(MouseTracking.DragBegin, new Point(10, 10));
        pane.Mouse(MouseTracking.DragEnd, new Point(250, 165));
    }

    /// <summary>
    /// Reads the ParameterUI property named by edge, such as Left or Middle, by reflection.
    /// </summary>
    private static int Edge(ParameterUI target, string edge) => (int)typeof(ParameterUI).GetProperty(edge).GetValue(target);

    /// <summary>The longest run of white pixels on a row between two columns.</summary>
    private static int WhiteRun(Bitmap image, int y, int left, int right)
    {
        int longest = 0, run = 0;
        for (int x = left; x < right; x++)
        {
            // Colours are compared as ARGB because a named colour such as Color.White does not
            // equal the same colour read back by GetPixel.
            run = image.GetPixel(x, y).ToArgb() == Color.White.ToArgb() ? run + 1 : 0;
            longest = Math.Max(longest, run);
        }
        return longest;
    }
}
