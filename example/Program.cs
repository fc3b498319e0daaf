// Plays the caller of the designer: builds a set of parameters, runs the dialog and prints what
// the user left. Usage: Example.exe [diagram picture file]
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;
using Agilent.B1500.Test.Creation.ApplicationTest.Design.Editors;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // With an argument, the loader takes it as the path of the diagram picture; without one,
        // it gets an empty path.
        var set = new ParameterDefinitionSet(new DiagramLoader(args.Length > 0 ? args[0] : string.Empty));
        // After the name come left, top, field width, right alignment and optionality; Step is the
        // only parameter with the right-or-bottom pivot and Offset the only optional one.
        Add(set, "Vstart", 40, 40, 80, false, false);
        Add(set, "Vstop", 240.6, 96.4, 120, false, false);
        Add(set, "Step", 400, 160, 100, true, false);
        Add(set, "Compliance", 104, 232, 140, false, false);
        Add(set, "Offset", 0, 0, 60, false, true);

        using (var coordinator = new DesignCoordinator(set, new ParameterUIProvider()))
        {
            // Run blocks on the dialog; the tests show it returns true after OK and false after a
            // confirmed cancel.
            Console.WriteLine("Run: " + coordinator.Run());
            Console.WriteLine("TestParameterOrderChanged: " + coordinator.TestParameterOrderChanged);
            // Lists the definitions in the tab order the user left, which can differ from the
            // order they were added in.
            foreach (IParameterDefinition definition in coordinator.TestParameters)
            {
                ParameterAlignment alignment = definition.Model.Alignment;
                Console.WriteLine("{0}: Left={1} Top={2} Width={3} Pivot={4}", definition.Model.Name,
                    alignment.Left.Value, alignment.Top.Value, alignment.Width.Value, alignment.Pivot);
            }
        }
    }

    /// <summary>
    /// Fills the alignment of a new parameter; Left and Top start as plain qualified numbers and
    /// Width as a whole one.
    /// </summary>
    static void Add(ParameterDefinitionSet set, string name, double left, double top, int width, bool rightAligned, bool optional)
    {
        var parameter = new Parameter(name);
        parameter.Alignment.Optional = optional;
        parameter.Alignment.Pivot = rightAligned ? ParameterAlignmentPivot.RightOrBottom : ParameterAlignmentPivot.LeftOrTop;
        parameter.Alignment.Left = new QualifiedDoubleBase(left);
        parameter.Alignment.Top = new QualifiedDoubleBase(top);
        parameter.Alignment.Width = new IntegralQualifiedDouble(width);
        set.Add(new ParameterDefinition(parameter));
    }
}
