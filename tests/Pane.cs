/*
 * Builds a parameter pane from four parameters in a fresh definition set, then drives it the way a
 * user would: mouse messages go to the view, layout commands go through the view's command
 * service, and property edits go through the property window. The coordinator builds its UI from
 * the set. The view is built over that UI and this pane's PropertyUI, so the indexer reads live UI
 * objects while Saved reads the models in the set. Property access goes through TypeDescriptor,
 * and Edit raises the grid's private change notification by reflection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;
using Agilent.B1500.Test.Creation.ApplicationTest.Design.Editors;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A parameter pane joined as DesignCoordinator joins it: Alpha (16, 16), Beta (200, 160), a
/// right-aligned Gamma (400, 64) and an optional Delta that gets no editor.
/// </summary>
public sealed class Pane : IDisposable
{
    public readonly ParameterDefinitionSet Set;
    public readonly TestParameterPaneCoordinator Coordinator;
    public readonly PropertyUI PropertyUI = new PropertyUI();
    public readonly TestParameterPaneView View;

    public Pane(string diagram = "")
    {
        Set = new ParameterDefinitionSet(new DiagramLoader(diagram));
        Add(Set, "Alpha", 16, 16, 80, false, false);
        Add(Set, "Beta", 200, 160, 120, false, false);
        Add(Set, "Gamma", 400, 64, 100, true, false);
        // Delta is the only parameter built with optional set to true.
        Add(Set, "Delta", 40, 300, 60, false, true);
        Coordinator = new TestParameterPaneCoordinator(Set, new ParameterUIProvider());
        // The view shares this PropertyUI, which is what Selected, Edit and Shown read back.
        View = new TestParameterPaneView(Coordinator.UI, PropertyUI);
    }

    /// <summary>
    /// A true rightAligned picks the RightOrBottom pivot, and false picks LeftOrTop. The method
    /// returns the model so that tests can compare it with the parameters a coordinator lists.
    /// </summary>
    public static Parameter Add(ParameterDefinitionSet set, string name, double left, double top, int width, bool rightAligned, bool optional)
    {
        var parameter = new Parameter(name);
        parameter.Alignment.Optional = optional;
        parameter.Alignment.Pivot = rightAligned ? ParameterAlignmentPivot.RightOrBottom : ParameterAlignmentPivot.LeftOrTop;
        parameter.Alignment.Left = new QualifiedDoubleBase(left);
        parameter.Alignment.Top = new QualifiedDoubleBase(top);
        parameter.Alignment.Width = new IntegralQualifiedDouble(width);
        set.Add(new ParameterDefinition(parameter));
        return parameter;
    }

    /// <summary>
    /// Reads the coordinator's live UI list, not the set.
    /// </summary>
    public ParameterUI this[int index] => Coordinator.UI.ParameterUIs[index];

    /// <summary>
    /// Reads the alignment stored on the set's model, as distinct from the UI position.
    /// </summary>
    public ParameterAlignment Saved(int index) => Set[index].Model.Alignment;

    public void Mouse(MouseTracking tracking, Point position) => View.ProcessMouseMessage(new MouseTrackingMessage(tracking, position));

    public void Click(ParameterUI target) => Mouse(MouseTracking.Click, Inside(target));

    public void Command(LayoutCommands command) => View.Command.InvokeCommand(command);

    /// <summary>
    /// Gives a point 5 pixels in from the right edge and 5 down from the top. For bounds with Right
    /// 96 and Top 16, the point is (91, 21).
    /// </summary>
    public static Point Inside(ParameterUI target) => new Point(target.Bounds.Right - 5, target.Bounds.Top + 5);

    /// <summary>The selection as the property window shows it: the X of each parameter, none for the pane.</summary>
    public int[] Selected => PropertyUI.Selections.Where(s => Property(s, "X") != null).Select(s => (int)Property(s, "X").GetValue(s)).ToArray();

    /// <summary>Edits a property of the property window's selection as its grid does.</summary>
    public void Edit(string name, object value)
    {
        // Property returns null for a name a selection lacks, and SetValue then throws.
        foreach (var selection in PropertyUI.Selections) Property(selection, name).SetValue(selection, value);
        // The grid sits in PropertyUI's private propertyGrid field. Raising its
        // OnPropertyValueChanged afterwards makes listeners react as they would to a user's edit.
        var grid = (PropertyGrid)typeof(PropertyUI).GetField("propertyGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PropertyUI);
        typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(null, null) });
    }

    /// <summary>
    /// Single throws unless exactly one item is selected.
    /// </summary>
    public object Shown(string name) => Property(PropertyUI.Selections.Single(), name).GetValue(PropertyUI.Selections.Single());

    /// <summary>
    /// The caller owns and disposes the returned bitmap, which is sized to the view.
    /// </summary>
    public Bitmap Render()
    {
        var image = new Bitmap(View.Size.Width, View.Size.Height);
        using (var graphics = Graphics.FromImage(image)) View.Render(graphics, new Rectangle(Point.Empty, View.Size), true);
        return image;
    }

    private static PropertyDescriptor Property(object target, string name) => TypeDescriptor.GetProperties(target)[name];

    public void Dispose()
    {
        View.Dispose();
        Coordinator.Dispose();
        PropertyUI.Dispose();
    }
}
